/// <summary>
/// A state that helps a card.
/// </summary>
public enum CardAdvantageState
{
    Clone,
    Replacement,
    AttackIncrease,
    DefenseBoostPerTurn,
    DamageReduce,
    Unusal,
    AlterEgo,
    AbilityReflex,
    ActionRestore
}
