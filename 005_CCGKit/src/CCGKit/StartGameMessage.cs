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

        public int rngSeed;

        public bool IsFirstTurn;

        public bool startgame;

        public string m_AuthenticationToken;
    }
}
