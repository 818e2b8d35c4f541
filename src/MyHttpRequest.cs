/*
 * Plain data classes here mirror JSON responses for room lookup, user details, duel status,
 * unclaimed daily rewards and reward claims, most wrapping a success flag, a payload and a
 * message. The rest lets a UnityWebRequestAsyncOperation be awaited: the GetAwaiter extension
 * builds an awaiter that subscribes to the operation's completed event and stores the continuation
 * the compiler passes in. When the event fires, that continuation resumes the awaiting method.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.Networking;

#region GetRoom  Response

public class GetRoomData
{
    public string name;
}

public class GetRoomResponse
{
    public bool success;
    public GetRoomData data;
    public string msg;
}
#endregion



#region UserData
[Serializable]
public class BattleData
{
    public int rank;
    public int leaguePoints;
    public int battles;
    public int wins;
    public int loses;
    public int draws;
    public string winStreak;
    public string fuel;
    public string xeta;
    public bool isHaveMinFuel;
}
[Serializable]
public class UserDataNew
{
    public int userId;
    public string userName;
    public string walletAddress;
    public string email;
    public string avatar_name;
    public int avatar_index;
    public BattleData battle_data;
    public LeagueData league_data;
}
[Serializable]
public class LeagueData
{
    public int leagueId;
    public string leagueName;
    public int leagueGroupId;
    public int defaultPoint;
    public int mininumPoints;
    public int maximumPoints;
    public string pointsToNextLeague;
    public int playerHp;
    public int initialManaCost;
    public int increaseManaCount;
    public int increaseOppHpPercent;

}
[Serializable]
public class GetUserDetailsResponse
{
    public bool success;
    public UserDataNew data;
    public string msg;
}

#endregion



#region IsUserInDuel
[Serializable]
public class GetUserInDuelResponse
{
    public bool success;
    public GetUserInDuelData data;
    public string msg;
}

[Serializable]
public class GetUserInDuelData
{
    public bool in_duel;
    public string opponent;
    public int duel_id;
}
#endregion


#region Daily Login Austronuat Rewards
public class GetDailyUnclaimedRewardsData
{
    public int count;
    public List<GetDailyUnclaimedRewards> rows;
}

public class GetDailyUnclaimedRewardsResponse
{
    public bool success;
    public GetDailyUnclaimedRewardsData data;
    public string msg;
}

public class GetDailyUnclaimedRewards
{
    public int id;
    public int user_id;
    public DateTime login_date;
    public bool is_claimed;
    public object claimed_at;
    public string txn_hash;
    public bool is_minted;
    public int daily_reward_type_id;
}


public class ClamedData
{
    public int code;
}
public class ClamedRewardResponse
{
    public bool success;
    public object data;
    public ClamedData error;
    public string message;
}
#endregion


public class UnityWebRequestAwaiter : INotifyCompletion
{
    private UnityWebRequestAsyncOperation asyncOp;
    private Action continuation;

    public UnityWebRequestAwaiter(UnityWebRequestAsyncOperation asyncOp)
    {
        this.asyncOp = asyncOp;
        // The handler is attached at construction, before any continuation exists, so
        // OnRequestCompleted must tolerate a null continuation. If the operation is already done,
        // IsCompleted lets the await continue at once without calling OnCompleted.
        asyncOp.completed += OnRequestCompleted;
    }

    public bool IsCompleted => asyncOp.isDone;

    /// <summary>
    /// Awaiting yields no value, so after the await callers read status and body from the
    /// UnityWebRequest itself.
    /// </summary>
    public void GetResult() { }

    public void OnCompleted(Action continuation)
    {
        this.continuation = continuation;
    }

    private void OnRequestCompleted(AsyncOperation obj)
    {
        // If completion is signalled before OnCompleted has stored a continuation, nothing runs
        // here; the null check avoids an exception in that case.
        continuation?.Invoke();
    }
}

public static class ExtensionMethods
{
    public static UnityWebRequestAwaiter GetAwaiter(this UnityWebRequestAsyncOperation asyncOp)
    {
        return new UnityWebRequestAwaiter(asyncOp);
    }
}
