/// <summary>
/// A state that hinders a card; None marks a message about an advantage state.
/// </summary>
public enum CardDisadvantageState
{
    None,
    Shackle,
    Curse,
    Fear,
    TurnDamage,
    Fascinating,
    Aging,
    Confusion,
    Darkness,
    DeathDeclaration,
    ElementalWeakness,
    Petrified
}
