using System;

/// <summary>
/// Sent by the server when an ability summoned cards into a player's Summon zone.
/// </summary>
[Serializable]
public class SummonCardSyncData
{
    public int PlayerNetID;

    public int[] CardID;

    public int[] CardInstanceID;
}
