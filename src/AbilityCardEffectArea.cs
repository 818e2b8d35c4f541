/// <summary>The area of the board an ability code reaches.</summary>
public enum AbilityCardEffectArea
{
    B,
    H,
    D,
    G,
    U,
    M
}
