using System;

namespace CCGKit
{
    /// <summary>
    /// Sent by a client when one of its creatures attacks the opponent.
    /// </summary>
    [Serializable]
    public class FightPlayerMessage
    {
        public int attackingPlayerNetId;

        public int cardInstanceId;
    }
}
