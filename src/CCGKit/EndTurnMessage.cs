using System;

namespace CCGKit
{
    /// <summary>
    /// Sent by the server to each player when a turn ends.
    /// </summary>
    [Serializable]
    public class EndTurnMessage
    {
        public int recipientNetId;

        public bool isRecipientTheActivePlayer;
    }
}
