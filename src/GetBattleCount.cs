/*
 * Data shapes for a battle-count response: a success and msg envelope whose data holds the count
 * record, a maximum and an hours-minutes-seconds difference.
 */
using UnityEngine;

[System.Serializable]
public class GetBattleCount
{
    public bool success;
    public BattleCountdata data;
    public string msg;
}

public  class BattleCountdata
{
    public BattleCountResponse battleCountResponse;
    public int maxBattleCount;
    public   Diff diff;
}

public class BattleCountResponse
{
    public  int id;
    public int userId;
    public int count;
}

public class Diff
{
    public  int hours;
    public int minutes;
    public int seconds;
}
