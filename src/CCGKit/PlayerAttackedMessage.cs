using System;

namespace CCGKit
{
    /// <summary>
    /// Sent by the server to the attacked player when a creature attacked it.
    /// </summary>
    [Serializable]
    public class PlayerAttackedMessage
    {
        public int recipient;

        public int attackingPlayerNetId;

        public int attackingCardInstanceId;
    }
}
