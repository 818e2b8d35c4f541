using System;

namespace CCGKit
{
    /// <summary>
    /// Sent by a client to move one of its cards between zones (such as playing it from the hand to
    /// the board).
    /// </summary>
    [Serializable]
    public class MoveCardMessage
    {
        public int playerNetId;

        public int cardid;

        public int cardInstanceId;

        public int originZoneId;

        public int destinationZoneId;

        public int[] targetInfo;

        public NetCard card;
    }
}
