/// <summary>What a permanent support card does.</summary>
public enum effectType
{
    IncreaseAttack,
    DecreaseAttack,
    IncreaseDefence,
    DecreaseDefence,
    IncreaseAttackAndDefence,
    DecreaseattackAndDefence,
    DrawCard,
    DestroyAndDrawing
}
