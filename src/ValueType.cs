/// <summary>
/// How an ability value is applied.
/// </summary>
public enum ValueType
{
    Absolute,
    Percentage,
    Point
}
