using System;

/// <summary>
/// Sent by the server when a state was added to or removed from a card.
/// </summary>
[Serializable]
public class CardEffectState
{
    public int invokerCard;

    public int targetCard;

    public int targetPlayer;

    public CardAdvantageState AdvantageStateName;

    public CardDisadvantageState DisadvantageStateName;

    public bool StateAdded;

    public bool isPlayable = true;

    public bool canCounterAttack = true;

    public bool AbilityPlayable = true;
}
