using System;

namespace CCGKit
{
    /// <summary>
    /// Sent by the server when the game ends.
    /// </summary>
    [Serializable]
    public class EndGameMessage
    {
        public int winnerPlayerIndex;
    }
}
