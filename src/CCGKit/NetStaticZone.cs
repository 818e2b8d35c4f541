using System;

namespace CCGKit
{
    /// <summary>
    /// A static zone in a message; cards is left out when the recipient may not see them.
    /// </summary>
    [Serializable]
    public class NetStaticZone
    {
        public int zoneId;

        public NetStaticCard[] cards;

        public int numCards;
    }
}
