using System;

namespace CCGKit
{
    /// <summary>
    /// Sent by the server when a creature attacked a creature, with the damage each took.
    /// </summary>
    [Serializable]
    public class CreatureAttackedMessage
    {
        public int attackingPlayerNetId;

        public int attackingCardInstanceId;

        public int attackedCardInstanceId;

        public int attackingdamage;

        public int attackedamage;

        /// <summary>Each creature's life after the fight, as the server has it.</summary>
        public int attackingLife;

        public int attackedLife;
    }
}
