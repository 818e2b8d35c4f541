using System;

namespace CCGKit
{
    /// <summary>
    /// Sent by a client to end its turn early.
    /// </summary>
    [Serializable]
    public class StopTurnMessage
    {
        public int recipientNetId;
    }
}
