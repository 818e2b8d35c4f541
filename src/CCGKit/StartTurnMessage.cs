using System;

namespace CCGKit
{
    /// <summary>
    /// Sent by the server to each player when a turn starts.
    /// </summary>
    [Serializable]
    public class StartTurnMessage
    {
        public int recipientNetId;

        public bool isRecipientTheActivePlayer;

        public int turn;

        public NetPlayerInfo player;

        public NetPlayerInfo opponent;
    }
}
