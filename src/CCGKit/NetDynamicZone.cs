using System;

namespace CCGKit
{
    /// <summary>
    /// A dynamic zone in a message; cards is left out when the recipient may not see them.
    /// </summary>
    [Serializable]
    public class NetDynamicZone
    {
        public int zoneId;

        public NetCard[] cards;

        public int numCards;
    }
}
