using System;

/// <summary>
/// Sent by the server when a state is taken off a card.
/// </summary>
[Serializable]
public class RemoveCardStateEffect
{
    public int targetPlayer;

    public int targetCardID;

    public bool removeAdvantageState;

    public CardAdvantageState AdvantageStateName;

    public CardDisadvantageState DisadvantageStateName;
}
