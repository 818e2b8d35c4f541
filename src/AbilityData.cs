using System;

/// <summary>
/// Sent by the server when a creature ability changed cards: the values are paired by index with
/// the instance ids.
/// </summary>
[Serializable]
public class AbilityData
{
    public int invokerPlayerId;

    public int invokerCardInstanceId;

    public int targetPlayerId = -1;

    public string AbilityName;

    public int[] invokerCardsInstanceId = new int[0];

    public int[] targetCardsInstanceId = new int[0];

    public int[] healVal = new int[0];

    public int[] damageVal = new int[0];

    public int[] attackVal = new int[0];

    public int invokerMana;

    public int targetMana;

    public int invokerHP;

    public int targetHP;
}
