using System;

namespace CCGKit
{
    /// <summary>
    /// Sent by the server when a player moved a card between zones.
    /// </summary>
    [Serializable]
    public class CardMovedMessage
    {
        public int playerNetId;

        public NetCard card;

        public int originZoneId;

        public int destinationZoneId;

        public int[] targetInfo;
    }
}
