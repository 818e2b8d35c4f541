using System;

/// <summary>
/// The card a player chose for a selection ability.
/// </summary>
[Serializable]
public class SandNumCardSelectessage
{
    public int playerNet;

    public int cardInstanceId;

    public int cardID;

    public string abilityName;
}
