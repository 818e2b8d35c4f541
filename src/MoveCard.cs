using System;

/// <summary>
/// Sent by the server when an ability moved a card between a player's zones.
/// </summary>
[Serializable]
public class MoveCard
{
    public int playerID;

    public CCGKit.NetCard netCard;

    public int originZoneID;

    public int destinationZoneID;
}
