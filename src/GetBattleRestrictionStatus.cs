/*
 * Data shapes for a restriction-status response, holding a limited-battles flag and a season
 * block-time flag.
 */
using UnityEngine;

[System.Serializable]
public class GetBattleRestrictionStatus
{
    public bool success;
    public Data data;
    public string msg;
}

public class Data
{
    public BattleStatusRes battleStatusRes;
    public bool seasonBlockTime;
}

public class BattleStatusRes
{
    public int id;
    public bool isLimitedBattles;
}
