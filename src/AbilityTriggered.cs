using System;

/// <summary>
/// Sent by the server when a card's ability is in use.
/// </summary>
[Serializable]
public class AbilityTriggered
{
    public int playerNetId;

    public int cardInstanceId;

    public string AbilityName;
}
