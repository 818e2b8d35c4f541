/// <summary>
/// A card's class, read from its "Kind" string property.
/// </summary>
public enum CardClass
{
    V1,
    V2,
    V3,
    X1,
    X2,
    X3,
    Z
}
