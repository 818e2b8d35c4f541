namespace CCGKit
{
    /// <summary>
    /// Represents a condition before destroying a card.
    /// </summary>
    public class DestroyCardCondition
    {
        /// <summary>
        /// Returns a displayable string representing the destroy condition.
        /// </summary>
        /// <param name="config">The game configuration.</param>
        /// <returns>The displayable string representing the destroy condition.</returns>
        public virtual string GetReadableString(GameConfiguration config)
        {
            return "Destroy card condition";
        }

        /// <summary>
        /// Returns a displayable string representing a condition operator.
        /// </summary>
        /// <param name="op">The condition operator.</param>
        /// <returns>The displayable string representing the condition operator.</returns>
        public static string GetReadableConditionOperator(ConditionOperator op)
        {
            // Display text only; StatDestroyCardCondition.IsTrue does the actual comparison.
            switch (op)
            {
                case ConditionOperator.LessThan:
                    {
                        return "<";
                    }
                case ConditionOperator.LessThanOrEqualTo:
                    {
                        return "<=";
                    }
                case ConditionOperator.EqualTo:
                    {
                        return "==";
                    }
                case ConditionOperator.GreaterThanOrEqualTo:
                    {
                        return ">=";
                    }
                // GreaterThan and any unlisted operator value both display as ">".
                case ConditionOperator.GreaterThan:
                default:
                    {
                        return ">";
                    }
            }
        }
    }
}
