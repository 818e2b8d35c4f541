/// <summary>
/// The icon shown for a card state. Every state name is also an icon name, since a removed state is
/// looked up here by its name.
/// </summary>
public enum StateIcons
{
    None,
    AttackReduction,
    AttackValIncrease,
    PerRoundAttackIncrease,
    PerRoundDefenceIncrease,
    DamageReduction,
    DamagePenetration,
    Disabled,
    Charm,
    Curse,
    Fear,
    TurnDamage,
    Clone,
    Replacement,
    Unusal,
    AlterEgo,
    Shackle,
    Fascinating,
    Aging,
    Confusion,
    Darkness,
    DeathDeclaration,
    ElementalWeakness,
    Petrified,
    AttackIncrease,
    DefenseBoostPerTurn,
    DamageReduce,
    AbilityReflex,
    ActionRestore
}
