/// <summary>
/// A runtime card's class, filled by RuntimeCard.SetupElement from the "Kind" string property.
/// </summary>
public enum CardKind
{
    None,
    V1,
    V2,
    V3,
    X1,
    X2,
    X3,
    Z
}
