/*
 * Holds the player's league state across scenes and loads it from the server through
 * PlayerRepository. On wake it replaces any earlier instance, then starts requests for the league
 * list, the latest season, the daily reward and the user details. Start fetches the matchmaking
 * times. Parsed replies land in public fields that other code reads. LoadPlayerLeagueData picks a
 * rating and starts UpdatePlayerLeagueData, which waits for the user details and then sets the
 * current league by matching the server's league name against gameLeagues. The rest maps league
 * names to badges, deck leagues or remaining points, and declares serializable reply shapes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using System.Threading.Tasks;
using Newtonsoft.Json;
using UnityEngine.UI;
using Newtonsoft.Json.Linq;
using CCGKit;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class LeagueManager : MonoBehaviour
{
    public GetAllSeriesData getAllSeriesData;
    public List<GameLeague> gameLeagues;
    public List<Dictionary<string, int>> result;
    public List<SeriesList> seriesLists;
    public PlayerLeagueData playerLeagueData;

    /// <summary>
    /// Backed by the PlayerPrefs key "PlayerRate", so the value survives restarts. A read before
    /// anything is stored gives 0.
    /// </summary>
    public int PlayerRate
    {
        get => PlayerPrefs.GetInt("PlayerRate", 0);
        set => PlayerPrefs.SetInt("PlayerRate", value);
    }

    public int nextLeagueRating;
    public string playerRank;
    public HomeScene homeScene;
    public TCGServerClasses.GetUserDetails userDetails;
    public GetUserDetailsResponse getUserDetails;
    public int nextLeagueIndex;
    public allLeague league;
    public UserDetail onChainUserdata;
    public List<Tuple<CardType, LibraryCards, _CardViewImage>> Cards = new List<Tuple<CardType, LibraryCards, _CardViewImage>>();
    public List<Tuple<CardType, LibraryCards>> DataCards = new List<Tuple<CardType, LibraryCards>>();
    public List<LibraryCards> libraryCards = new List<LibraryCards>();

    public static LeagueManager Instance;
    public bool isTrue;
    public bool GameSurrender;
    public bool NormalGameEnd;
    public List<Sprite> leagueBadgesList;

    /// <summary>
    /// When false, LoadPlayerLeagueData uses a rating of 0 instead of PlayerRate.
    /// </summary>
    public static bool isNFTPurchased = true;
    /// <summary>
    /// Set by GetLatestSeason. It keeps its previous value (0 at start) until a non-empty reply
    /// arrives, and AddDeckCardCount sends whatever it holds.
    /// </summary>
    public int seasonIdResult;

    /// <summary>
    /// Both times come from the LEAGUE and FREE_MATCH fields of the GetMatchingTime reply. Until
    /// then they keep their inspector values.
    /// </summary>
    public int casualMatchingTime;
    public int leagueAiMatchingTime;
    public int getOwnCardsApiCount;

    void Awake()
    {
        // The newest copy wins: an existing instance's whole object is destroyed and this one
        // takes its place.
        if (Instance != null)
        {
            Destroy(Instance.gameObject);
            Instance = this;
        }
        else
        {
            Instance = this;
        }
        DontDestroyOnLoad(gameObject);
        // These start without awaiting each other, so their replies can arrive in any order.
        Leaguedata();
        GetLatestSeason();
        ClaimDailyLoginReward();
        GetUserDetails();
    }
    void Start()
    {
        GetMatchingTime();
    }

    /// <summary>
    /// Substrings are tested in a fixed order and the first match wins, so leagueBadgesList needs
    /// six sprites in the order Trial, Bronze, Silver, Gold, Pink, Diamond. For example, "Silver
    /// League" gives index 2. A name matching none of them returns null.
    /// </summary>
    public Sprite GetLeagueBadge(string leagueName)
    {
        Sprite sprite = null;
        if (leagueName.Contains("Trial"))
        {
            sprite = leagueBadgesList[0];
        }
        else if (leagueName.Contains("Bronze"))
        {
            sprite = leagueBadgesList[1];
        }
        else if (leagueName.Contains("Silver"))
        {
            sprite = leagueBadgesList[2];
        }
        else if (leagueName.Contains("Gold"))
        {
            sprite = leagueBadgesList[3];
        }
        else if (leagueName.Contains("Pink"))
        {
            sprite = leagueBadgesList[4];
        }
        else if (leagueName.Contains("Diamond"))
        {
            sprite = leagueBadgesList[5];
        }

        return sprite;
    }

    /// <summary>
    /// Being async void, this cannot be awaited, so callers cannot know when seasonIdResult is
    /// ready.
    /// </summary>
    public async void GetLatestSeason()
    {
        string result = await PlayerRepository.GetLatestSeason(UserRegisterationManager.currentAPI, PlayerPrefs.GetString("LoginToken"));

        // A null or empty reply leaves seasonIdResult unchanged.
        if (string.IsNullOrEmpty(result) == false)
        {
            SeasonResponse seasonResponse = JsonUtility.FromJson<SeasonResponse>(result);
            seasonIdResult = seasonResponse.data.seasonId;
        }
    }

    public async void GetMatchingTime()
    {
        string result = await PlayerRepository.GetMatchingTime(UserRegisterationManager.currentAPI, PlayerPrefs.GetString("LoginToken"));
        Debug.Log("Response: of GetMatchingTime " + result);
        if (string.IsNullOrEmpty(result) == false)
        {
            GetMatchingTime getMatchingTime = JsonUtility.FromJson<GetMatchingTime>(result);

            leagueAiMatchingTime = getMatchingTime.data.LEAGUE;
            casualMatchingTime = getMatchingTime.data.FREE_MATCH;
        }
    }

    public IEnumerator AddDeckCardCount()
    {
        WWWForm form = new WWWForm();
        // Reads getUserDetails, which only GetUserDetailsAPI_New fills, so that call must have
        // succeeded first. DeckSection.instance must also exist.
        form.AddField("userId", Instance.getUserDetails.data.userId);
        form.AddField("seasonId", seasonIdResult);
        form.AddField("cards", DeckSection.instance.genesisCardValue);
        using (UnityEngine.Networking.UnityWebRequest www = UnityEngine.Networking.UnityWebRequest.Post(UserRegisterationManager.currentAPI + "users/add-cards-count-to-user", form))
        {
            // The login token is sent as the whole Authorization value, with no scheme prefix.
            www.SetRequestHeader("Authorization", PlayerPrefs.GetString("LoginToken"));
            yield return www.SendWebRequest();

            // Both outcomes are only logged and the coroutine ends the same way, so a caller
            // yielding on it cannot tell success from failure.
            if (www.isNetworkError || www.isHttpError)
            {
                Debug.Log("error  " + www.error);
            }
            else
            {
                String resultdata = www.downloadHandler.text;
                Debug.Log("resultdata AddDeckCardCount : " + resultdata);
            }
        }
    }

    /// <summary>
    /// Loads the account details (users/get-user-details-v3) into userDetails, which the avatar
    /// picture upload reads.
    /// </summary>
    public async void GetUserDetails()
    {
        string result = await PlayerRepository.GetUserDetailsAPI(UserRegisterationManager.currentAPI, PlayerPrefs.GetString("LoginToken"));
        if (string.IsNullOrEmpty(result) == false)
        {
            // With NullValueHandling.Ignore, JSON nulls leave members at their defaults instead of
            // assigning null. The other loaders here use the same setting.
            var settings = new JsonSerializerSettings();
            settings.NullValueHandling = NullValueHandling.Ignore;
            userDetails = JsonConvert.DeserializeObject<TCGServerClasses.GetUserDetails>(result, settings);
        }
    }

    /// <summary>
    /// Sends the wallet address along with the token. The result goes into getUserDetails, which
    /// the league coroutine and AddDeckCardCount read, not into userDetails.
    /// </summary>
    public async void GetUserDetailsAPI_New()
    {
        string result = await PlayerRepository.GetUserDetailsAPI_New(
            UserRegisterationManager.currentAPI,
            PlayerPrefs.GetString("LoginToken"),
            UserStatics.walletAddress

            );
        if (string.IsNullOrEmpty(result) == false)
        {
            var settings = new JsonSerializerSettings();
            settings.NullValueHandling = NullValueHandling.Ignore;
            getUserDetails = JsonConvert.DeserializeObject<GetUserDetailsResponse>(result, settings);
            // Outside the _Home scene only getUserDetails is replaced. Rank, PlayerRate and the
            // home UI change only in _Home, where homeScene must be assigned.
            if (SceneManager.GetActiveScene().name == "_Home")
            {
                SetPlyerRank(getUserDetails.data.battle_data.rank);
                // Writing PlayerRate also writes PlayerPrefs, so a later LoadPlayerLeagueData uses
                // these league points as the rating.
                PlayerRate = getUserDetails.data.battle_data.leaguePoints;

                homeScene.DisplayPlayerLeagueData();
                if (!string.IsNullOrEmpty(getUserDetails.data.userName))
                {
                    PlayerPrefs.SetString("player_name", getUserDetails.data.userName);
                }
                if (!string.IsNullOrEmpty(getUserDetails.data.email))
                {
                    homeScene.playerEmail = getUserDetails.data.email;
                }

                await Task.Delay(500);

                homeScene.ShowPlayerData();
                UserDataManager.Instance.GetOwnCards();
            }
        }
        else
        {
            // Clearing getUserDetails makes UpdatePlayerLeagueData's first wait hold until a later
            // call fills it again.
            Debug.Log("==> Getting null data ");
            getUserDetails = null;
        }
    }

    public async void Leaguedata()
    {
        string result = await PlayerRepository.GetLeaguedata(UserRegisterationManager.currentAPI, PlayerPrefs.GetString("LoginToken"));
        // Only a null reply is skipped here, unlike the empty-string checks elsewhere. Any other
        // reply replaces league.
        if (result != null)
        {
            var settings = new JsonSerializerSettings();
            settings.NullValueHandling = NullValueHandling.Ignore;
            league = JsonConvert.DeserializeObject<allLeague>(result, settings);
        }
    }

    public void SetPlyerRank(int rank)
    {
        playerRank = rank.ToString();
        // Unity's overloaded bool test also treats a destroyed HomeScene as absent, so the label
        // is only written while one exists.
        if (homeScene)
        {
            homeScene.Rank.text = playerRank;
        }
    }

    public async void GetSeriesDetails()
    {
        string result = await PlayerRepository.GetSeriesDetails(UserRegisterationManager.currentAPI, PlayerPrefs.GetString("LoginToken"));

        var settings = new JsonSerializerSettings();
        settings.NullValueHandling = NullValueHandling.Ignore;
        // A failed request gives null, which leaves the series data as it was.
        if (string.IsNullOrEmpty(result))
        {
            return;
        }
        getAllSeriesData = JsonConvert.DeserializeObject<GetAllSeriesData>(result, settings);
    }

    public void LoadPlayerLeagueData()
    {
        // Guests and players with isNFTPurchased false get rating 0, and everyone else gets the
        // stored PlayerRate. All three paths start the same coroutine.
        if (!UserRegisterationManager.LoggedIn)
        {
            playerLeagueData.currentRatings = 0;
            StartCoroutine(UpdatePlayerLeagueData(playerLeagueData.currentRatings));
            return;
        }

        if (isNFTPurchased == false)
        {
            playerLeagueData.currentRatings = 0;
            StartCoroutine(UpdatePlayerLeagueData(playerLeagueData.currentRatings));
        }
        else
        {
            playerLeagueData.currentRatings = PlayerRate;
            StartCoroutine(UpdatePlayerLeagueData(playerLeagueData.currentRatings));
        }
    }

    /// <summary>
    /// The rating argument only sets currentRatings. The league itself comes from the server's
    /// league name, so the second wait is needed before GetPlayerLeagueBasedOnRating can read that
    /// name.
    /// </summary>
    public IEnumerator UpdatePlayerLeagueData(int updatedRating)
    {
        yield return new WaitUntil(() => getUserDetails != null);
        yield return new WaitUntil(() => string.IsNullOrEmpty(getUserDetails.data.league_data.leagueName) == false);
        playerLeagueData.currentRatings = updatedRating;

        // The old league is kept so a change can be detected. On the first load it is null, and no
        // deck check starts.
        GameLeague previousLeague = playerLeagueData.currentLeague;
        // Becomes null when no entry of gameLeagues matches the server's league name.
        playerLeagueData.currentLeague = GetPlayerLeagueBasedOnRating();
        playerLeagueData.playerId = getUserDetails.data.userId;
        // A new league has other decks: the saved default deck is checked again, as at the home start.
        if (previousLeague != null && previousLeague != playerLeagueData.currentLeague && DeckSection.instance != null)
            StartCoroutine(DeckSection.instance.CheckDeck());
    }



    /// <summary>
    /// Ignores the rating. It strips spaces from the server league name and compares the result
    /// with each entry's enum name as text, so "Pink 2" would compare as "Pink2". The first equal
    /// entry wins, and no match gives null.
    /// </summary>
    public GameLeague GetPlayerLeagueBasedOnRating()
    {
        foreach (GameLeague league in gameLeagues)
        {
            String spacelessName = getUserDetails.data.league_data.leagueName.Replace(" ", "");
            if (league.name.ToString() == spacelessName)
            {
                return league;
            }
        }

        return null;
    }

    /// <summary>
    /// Uses the same substring order as GetLeagueBadge, but an unmatched name falls back to Trial
    /// instead of null.
    /// </summary>
    public DecksLeague GetLeague(string leagueName)
    {
        DecksLeague decksLeague = DecksLeague.Trial;
        if (leagueName.Contains("Trial"))
        {
            decksLeague = DecksLeague.Trial;
        }
        else if (leagueName.Contains("Bronze"))
        {
            decksLeague = DecksLeague.Bronze;
        }
        else if (leagueName.Contains("Silver"))
        {
            decksLeague = DecksLeague.Silver;
        }
        else if (leagueName.Contains("Gold"))
        {
            decksLeague = DecksLeague.Gold;
        }
        else if (leagueName.Contains("Pink"))
        {
            decksLeague = DecksLeague.Pink;
        }
        else if (leagueName.Contains("Diamond"))
        {
            decksLeague = DecksLeague.Diamond;
        }

        return decksLeague;
    }

    /// <summary>
    /// Ratings above 12299 return "MAX" before any lookup. Otherwise the matching league's max is
    /// compared with onChainUserdata.points, not with currentRatings. For example, with max 1999
    /// and 1500 points the result is (1999+1)-1500 = 500, and with 1999 points it is 1. Points
    /// above max, or no matching league, give "0".
    /// </summary>
    public string GetNextLeagueRemainingPoints(string leagueName)
    {
        if (playerLeagueData.currentRatings > 12299)
        {
            return "MAX";
        }
        foreach (GameLeague league in gameLeagues)
        {
            String spacelessName = leagueName.Replace(" ", "");
            if (league.name.ToString() == spacelessName)
            {
                if (league.range.max < onChainUserdata.points)
                {
                    return "0";
                }
                else
                {
                    return ((league.range.max + 1) - (onChainUserdata.points)).ToString();
                }
            }
        }
        return "0";
    }

    public async void ClaimDailyLoginReward()
    {
        string result = await PlayerRepository.ClaimDailyLoginReward(UserRegisterationManager.currentAPI, PlayerPrefs.GetString("LoginToken"));

        // The reply is only logged and nothing in this class reads it.
        Debug.Log("ClaimDailyLoginReward Response : " + result);
    }

    public int GetDeckSize()
    {
        // Requires currentLeague, which is set only once UpdatePlayerLeagueData has matched a
        // league.
        return playerLeagueData.currentLeague.maxDeckCards;
    }
}

/// <summary>
/// Point bounds of a league. GetNextLeagueRemainingPoints treats max+1 as the first point beyond
/// it.
/// </summary>
[System.Serializable]
public class LeagueRange
{
    public int min;
    public int max;
}

/// <summary>
/// One league's settings. Its name is matched as text against the server league name, and
/// maxDeckCards supplies GetDeckSize.
/// </summary>
[System.Serializable]
public class GameLeague
{
    public GameLeaguesNames name;
    public LeagueRange range;
    public int defaultPoints;
    public int maxDeckCards;
    public int maxManaCard;
}

/// <summary>
/// currentRatings is 0 for guests and for isNFTPurchased false, and currentLeague stays null until
/// the league name matches.
/// </summary>
[System.Serializable]
public class PlayerLeagueData
{
    public GameLeague currentLeague;

    public int playerId;
    public int currentRatings;
}

/// <summary>
/// Shape of the GetSeriesDetails reply as read by Newtonsoft.
/// </summary>
[System.Serializable]
public class GetAllSeriesData
{
    public SeriesData data;
}

[System.Serializable]
public class SeriesData
{
    public int count;
    public List<SeriesList> rows;
}

[System.Serializable]
public class SeriesList
{
    public int id;
    public string name;
}

[System.Serializable]
public class allLeague
{
    public bool success;

    public league_Data_Onchain[] data;
    public String msg;

    /// <summary>
    /// Copies data into a new list, so changing the list leaves data untouched. A null data array
    /// makes the List constructor throw.
    /// </summary>
    public List<league_Data_Onchain> getallleagues()
    {
        return new List<league_Data_Onchain>(data);
    }
}

[System.Serializable]
public class league_Data_Onchain
{
    public int id;
    public String name;
    public int minFuelReq;
    public float fuelConsuption;
}


/// <summary>
/// Server reply carrying the duel ids of the user and of the AI.
/// </summary>
[System.Serializable]
public class UserBattleResponce
{
    public bool success;
    public UserBattle data;
    public string msg;
}
[System.Serializable]
public class UserBattle
{
    public int userDuelId;
    public int aiDuelId;
}
