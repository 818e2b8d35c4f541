using System;

namespace CCGKit
{
    /// <summary>
    /// Sent by the server to a player whose opponent drew cards, with their number only.
    /// </summary>
    [Serializable]
    public class OpponentDrewCardsMessage
    {
        public int recipientNetId;

        public int playerNetId;

        public int numCards;
    }
}
