using System;

namespace CCGKit
{
    /// <summary>
    /// Represents a destroy condition consisting in checking the value of one of the card's stats.
    /// </summary>
    public class StatDestroyCardCondition : DestroyCardCondition
    {
        /// <summary>
        /// The id of the type of card to check.
        /// </summary>
        [CardTypeField("Type")]
        [Order(1)]
        public int typeId;

        /// <summary>
        /// The id of the stat to check.
        /// </summary>
        [CardStatField("Stat")]
        [Order(2)]
        public int statId;

        /// <summary>
        /// The condition operator.
        /// </summary>
        [EnumField("Operator", width = 150)]
        [Order(3)]
        public ConditionOperator op;

        /// <summary>
        /// The value to check against.
        /// </summary>
        [Order(4)]
        [IntField("Value")]
        public int value;

        /// <summary>
        /// Returns a value indicating whether the condition is true or not.
        /// </summary>
        /// <param name="card">The current card.</param>
        public bool IsTrue(RuntimeCard card)
        {
            // statId is used directly as a key into card.stats, not searched for by id.
            var stat = card.stats[statId];
            // Compares against the effective value, so active modifiers count. For example, 0 <= 0
            // is true for LessThanOrEqualTo.
            switch (op)
            {
                case ConditionOperator.LessThan:
                    {
                        return stat.effectiveValue < value;
                    }
                case ConditionOperator.LessThanOrEqualTo:
                    {
                        return stat.effectiveValue <= value;
                    }
                case ConditionOperator.EqualTo:
                    {
                        return stat.effectiveValue == value;
                    }
                case ConditionOperator.GreaterThanOrEqualTo:
                    {
                        return stat.effectiveValue >= value;
                    }
                case ConditionOperator.GreaterThan:
                    {
                        return stat.effectiveValue > value;
                    }
            }
            // Reached only by an unlisted operator, which here counts as false even though it
            // displays as ">".
            return false;
        }

        /// <summary>
        /// Returns a displayable string representing the destroy condition.
        /// </summary>
        /// <param name="config">The game configuration.</param>
        /// <returns>The displayable string representing the destroy condition.</returns>
        public override string GetReadableString(GameConfiguration config)
        {
            // Throws if typeId matches no card type. A missing stat instead returns an empty
            // string.
            var stat = config.cardTypes.Find(x => x.id == typeId).stats.Find(x => x.id == statId);
            if (stat != null)
            {
                // For example, "Health <= 0".
                return stat.name + " " + GetReadableConditionOperator(op) + " " + value;
            }
            return "";
        }
    }
}
