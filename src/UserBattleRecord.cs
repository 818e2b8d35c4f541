/// <summary>
/// Serializable tally of a user's wins, losses and draws.
/// </summary>
[System.Serializable]
public class UserBattleRecord
{
    public int wins;
    public int loses;
    public int draws;
}
