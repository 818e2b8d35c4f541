using System;

namespace CCGKit
{
    /// <summary>
    /// Sent by the server to a player that drew cards, with the cards.
    /// </summary>
    [Serializable]
    public class PlayerDrewCardsMessage
    {
        public int playerNetId;

        public NetCard[] cards;
    }
}
