using System;

namespace CCGKit
{
    /// <summary>
    /// A stat modifier in a message.
    /// </summary>
    [Serializable]
    public class NetModifier
    {
        public int value;

        public int duration;
    }
}
