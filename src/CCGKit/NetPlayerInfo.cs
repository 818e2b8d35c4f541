using System;

namespace CCGKit
{
    /// <summary>
    /// A player's state in a message.
    /// </summary>
    [Serializable]
    public class NetPlayerInfo
    {
        public int id;

        public int netId;

        public int currentCardInstanceId;

        public NetStat[] stats;

        public NetStaticZone[] staticZones;

        public NetDynamicZone[] dynamicZones;
    }
}
