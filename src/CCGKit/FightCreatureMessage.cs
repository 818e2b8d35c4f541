using System;

namespace CCGKit
{
    /// <summary>
    /// Sent by a client when one of its creatures attacks a creature of the opponent.
    /// </summary>
    [Serializable]
    public class FightCreatureMessage
    {
        public int attackingPlayerNetId;

        public int attackingCardInstanceId;

        public int attackedCardInstanceId;
    }
}
