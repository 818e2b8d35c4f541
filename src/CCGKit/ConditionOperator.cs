namespace CCGKit
{
    /// <summary>
    /// A comparison of a stat with a value.
    /// </summary>
    public enum ConditionOperator
    {
        LessThan,
        LessThanOrEqualTo,
        EqualTo,
        GreaterThanOrEqualTo,
        GreaterThan
    }
}
