using System;

namespace CCGKit
{
    /// <summary>
    /// A card keyword in a message.
    /// </summary>
    [Serializable]
    public class NetKeyword
    {
        public int keywordId;

        public int valueId;
    }
}
