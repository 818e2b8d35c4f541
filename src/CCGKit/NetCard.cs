using System;

namespace CCGKit
{
    /// <summary>
    /// A card with its stats and keywords, as a dynamic zone (the board) sends it.
    /// </summary>
    [Serializable]
    public class NetCard
    {
        public int cardId;

        public int instanceId;

        public NetStat[] stats;

        public NetKeyword[] keywords;
    }
}
