using System.Collections.Generic;

/// <summary>
/// The log of match events the server has sent, numbered in sending order.
/// </summary>
public static class GameEventManager
{
    public static int eventSquenceId;
    public static List<EventData> EventlistP1 = new List<EventData>();
}
