/// <summary>
/// When the board fires a creature ability.
/// </summary>
public enum TimeToUseAbilties
{
    OnEnterBattleZone,
    OnEnterBattleZoneAndOnStartTurn,
    OnAttack,
    onDefence,
    AttackandDefence,
    OnStartTurnAndOnattack,
    SupportCard,
    EndOfTurnOfSupport,
    OnCardDestroy,
    OnCurrentCardDestroy
}
