using System;

namespace CCGKit
{
    /// <summary>
    /// Sent by the server to each player when the game starts, with both players' states as that
    /// player may see them.
    /// </summary>
    [Serializable]
    public class StartGameMessage
    {
        public int recipientNetId;

        public int playerIndex;

        public int turnDuration;

        public string[] nicknames;

        public NetPlayerInfo player;

        public NetPlayerInfo opponent;

        /// <summary>The card ids of the recipient's deck and of the opponent's, in their order, for the mulligan.</summary>
        public int[] playerDeck;

        public int[] opponentDeck;

        public int rngSeed;

        public bool IsFirstTurn;

        public bool startgame;

        public string m_AuthenticationToken;
    }
}
