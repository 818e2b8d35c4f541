/*
 * Loads leaderboard and battle data from the game server and builds scroll-list entries from
 * prefabs. Start reads the stored login token and then fetches the user's details; every later
 * request sends that token in the Authorization header. The global ranking is paged. Releasing a
 * drag near the bottom calls GetLeaderboardData, GenerateURL advances currentPage, and
 * ShowDataInUI appends rows and records them in instantiatedObjects so OnClickBackButton can
 * remove them and reset paging. The button handlers start coroutines that empty their container,
 * request league, series, battle-log or top-battle data, deserialize it with Newtonsoft.Json and
 * create one entry per row.
 */
using DG.Tweening;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using TMPro;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public class LeaderboardManager : MonoBehaviour
{
    /// <summary>
    /// Set from PlayerPrefs in GetExtrasData; if no token is stored, it keeps whatever value was
    /// serialized on the component.
    /// </summary>
    [SerializeField] private string authToken;
    public GameObject leadrboardPlayer,battleLogPrefab;
    public GameObject leadrboardPlayerContent,leagueWiseLeaderBoardContent,battleLogContent,topBattlesContent;
    public ScrollRect topBattlesScrollView, leagueWiseScrollView;
    public TMP_Dropdown leagueWiseSeriesDropdown;
    public TMP_Text leagueName, leagueRating, topBattleLeagueName, topBattleLeagueRating;
    /// <summary>
    /// Tracks only the global-ranking rows created in ShowDataInUI. Those rows accumulate across
    /// pages, so OnClickBackButton destroys them through this list; the other lists are emptied by
    /// destroying their container's children.
    /// </summary>
    private List<GameObject> instantiatedObjects = new List<GameObject>();

    [SerializeField] protected TCGServerClasses.GetUserDetails getUserDetails;
    [SerializeField] protected TCGServerClasses.GetUserListInLeague getUserListInLeague;
    [SerializeField] protected TCGServerClasses.GetUserListInLeague getAllUserList;
    protected TCGServerClasses.GetBattlesDetails getAllBattleLog;
    protected TCGServerClasses.GetBattlesDetails getTopBattles;

    public List<Button> buttons;
    public GameObject extrasPanel;
    [SerializeField] public List<Button> leagueButtons;
    public TextSetPlayer playerInfo;
    public List<Button> topBattleLeagueButtons;
    public int seriesId = 0;
    /// <summary>
    /// Index within buttons of the tab last selected through UpdateSelectedButtonStatus.
    /// </summary>
    protected int panelIndex = 0;


    public void Start()
    {
        // Must run before the details request so that authToken holds the stored token when it is
        // sent.
        GetExtrasData();
        GetUserDetailsAPI();
    }

    private void GetExtrasData()
    {
        if (PlayerPrefs.HasKey("LoginToken"))
        {
            Debug.Log("have the token");
            authToken = PlayerPrefs.GetString("LoginToken");
        }
        else
        {
            Debug.Log("dont have the token");
        }
    }

    /// <summary>
    /// Runs as async void, so Start does not wait for it. A null or empty response returns early
    /// and leaves getUserDetails unchanged.
    /// </summary>
    private async void GetUserDetailsAPI()
    {
        string responseText = await PlayerRepository.GetUserDetailsAPI(UserRegisterationManager.currentAPI, authToken);
        if (string.IsNullOrEmpty(responseText))
        {
            return;
        }
        // With Ignore, JSON nulls are skipped, so those members keep their default values instead
        // of being set to null.
        var settings = new Newtonsoft.Json.JsonSerializerSettings();
        settings.NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore;
        getUserDetails = JsonConvert.DeserializeObject<TCGServerClasses.GetUserDetails>(responseText, settings);

        if (!string.IsNullOrEmpty(getUserDetails.data.tcgAvatar))
        {
            StartCoroutine(playerInfo.setImage(getUserDetails.data.tcgAvatar));
        }
    }

    /// <summary>
    /// The field initializer runs when the component is created, so the URL keeps the value
    /// currentAPI had at that moment; GenerateURL appends the page and size.
    /// </summary>
    private string baseUrl = UserRegisterationManager.currentAPI + "users/get-users-global-rank/";

    /// <summary>
    /// Runs as the cor coroutine. It clears the league list, fetches ranks for one league and adds
    /// one entry per row, numbered from 1. Only id is placed in the URL.
    /// </summary>
    private IEnumerator GetUserListInLeagueAPI(int id, int seriesId)
    {
        // Destroy takes effect at the end of the frame, so removing children while iterating the
        // transform does not disturb the loop.
        if (leagueWiseLeaderBoardContent.transform.childCount > 0)
        {
            foreach (Transform child in leagueWiseLeaderBoardContent.transform)
            {
                Destroy(child.gameObject);
            }
        }
        UnityWebRequest request = new UnityWebRequest(UserRegisterationManager.currentAPI + "users/v2/get-all-user-league-rank-by-league/" + id);
        request.SetRequestHeader("Authorization", authToken);
        request.downloadHandler = new DownloadHandlerBuffer();
        yield return request.SendWebRequest();

        // On error the list was already cleared above and stays empty; the playerInfo reset and
        // the parsing happen only on success.
        if (request.error != null)
        {
            Debug.Log(request.error);
        }
        else
        {
            playerInfo.setdefault();
            Debug.Log(request.downloadHandler.text);
            var settings = new Newtonsoft.Json.JsonSerializerSettings();
            settings.NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore;
            getUserListInLeague = JsonConvert.DeserializeObject<TCGServerClasses.GetUserListInLeague>(request.downloadHandler.text, settings);
            // The player's own rank label comes from LeagueManager, not from this response.
            playerInfo.rankText.text = LeagueManager.Instance.playerRank;
            // A count of zero skips the loop even if rows has entries; otherwise every row in rows
            // is shown.
            if (getUserListInLeague.data.count > 0)
            {
                for (int i = 0; i < getUserListInLeague.data.rows.Count; i++)
                {
                    if (string.IsNullOrEmpty(getUserListInLeague.data.rows[i].name))
                    {
                        getUserListInLeague.data.rows[i].name = "NO NAME";
                    }
                    GameObject playerDetailsObj = Instantiate(leadrboardPlayer, Vector3.zero, Quaternion.identity, leagueWiseLeaderBoardContent.transform);
                    LeaderboardPlayerDetails playerDetails = playerDetailsObj.GetComponent<LeaderboardPlayerDetails>();
                    if (playerDetails != null)
                    {
                        playerDetails.userDetailsData = getUserListInLeague.data.rows[i];
                        playerDetails.PopulateInfo(i + 1);                      
                    }

                }
            }
        }
        // Clearing cor tells OnClickLeagueWiseLeaderboard, on its next call, that no league
        // request is running.
        cor = null;
    }
    public ScrollRect scrollRect;

    public bool isScrollerBegin;
    /// <summary>
    /// A vertical normalized position above 1 means the content was pulled past the top; the view
    /// is then set to 0, which is the bottom end.
    /// </summary>
    public void BoundaryCheck()
    {
        if (scrollRect.verticalNormalizedPosition > 1)
        {
            scrollRect.verticalNormalizedPosition = 0;
        }
    }
    public void OnBeginScroller()
    {
        isScrollerBegin = true;
        BoundaryCheck();

    }

    /// <summary>
    /// Acts only after OnBeginScroller has marked a drag. Releasing within the lowest fifth
    /// (position below 0.2, where 0 is the bottom) requests the next page.
    /// </summary>
    public void OnEndScroller()
    {
        if (isScrollerBegin)
        {
            isScrollerBegin = false;
            if (scrollRect.verticalNormalizedPosition < 0.2f)
            {
                GetLeaderboardData();
            }
        }
        BoundaryCheck();
    }
    /// <summary>
    /// Destroys every child of contentParent but leaves instantiatedObjects and currentPage as they
    /// are.
    /// </summary>
    public void RemoveDataContaintData()
    {

        for (int i = 0; i < contentParent.childCount; i++)
        {
            Destroy(contentParent.GetChild(i).gameObject);
        }
    }

    public int pageNumber;
    public int pageSize;
    /// <summary>
    /// The last page requested. A value of 0 means no page has loaded yet, which skips the bound
    /// check in GenerateURL.
    /// </summary>
    [SerializeField] private int currentPage;

    public GameObject userPrefab;
    public Transform contentParent;

    public LeaderBoardRoot leaderBoardRoot;

    public void GetLeaderboardData()
    {
        StartCoroutine(GetLeaderboardDataCoroutine());
    }

    /// <summary>
    /// Returns null when paging is finished. The bound is the integer quotient count / pageSize,
    /// checked before the increment. With count 45 and pageSize 10 the bound is 4, so pages 1 to 5
    /// are requested and the call after page 5 returns null. pageSize must be non-zero once a page
    /// has loaded.
    /// </summary>
    public string GenerateURL()
    {
        if (currentPage != 0)
        {
            if (currentPage > Mathf.CeilToInt(leaderBoardRoot.data.count / pageSize))
            {
                return null;
            }
        }
        currentPage = currentPage + 1;
        return baseUrl + currentPage + "/" + pageSize + "/";
    }
    private IEnumerator GetLeaderboardDataCoroutine()
    {
        // A null URL ends the coroutine without sending a request, so scrolling past the last page
        // does nothing.
        string url = GenerateURL();

        if (string.IsNullOrEmpty(url))
        {
            yield break;
        }

#pragma warning disable CS0618 // Type or member is obsolete
        UnityWebRequest request = UnityWebRequest.Get(url);
#pragma warning restore CS0618 // Type or member is obsolete
        // This endpoint gets the token with a Bearer prefix; the other requests in this class send
        // the raw token.
        request.SetRequestHeader("Authorization", "Bearer " + authToken);

        yield return request.SendWebRequest();

        if (request.result != UnityWebRequest.Result.Success)
        {
            Debug.LogError("Error: " + request.error);
        }
        else
        {
            string jsonResponse = request.downloadHandler.text;
            // Each page replaces leaderBoardRoot, so the next bound in GenerateURL uses the latest
            // count. ShowDataInUI appends rows rather than clearing the list.
            leaderBoardRoot = JsonConvert.DeserializeObject<LeaderBoardRoot>(jsonResponse);
            ShowDataInUI();
        }
    }

    public TMP_Text rankText;
    public TMP_Text leagueText;
    public TMP_Text leagueCountText;
    public TMP_Text lpText;
    public TMP_Text toNextText;
    public Image badgeIcon;
    public string leagueCount;
    public string leagueNameAlpha;
    public string leagueNum;

    /// <summary>
    /// Fills the player's own summary labels, then appends one entry per row of the latest page. It
    /// is called once per page, so the header values are rewritten each time.
    /// </summary>
    public void ShowDataInUI()
    {
        var currentLeague = FindObjectOfType<HomeScene>().league;
        // The league string is split into its first run of letters and its first run of digits:
        // "AB12" gives leagueNameAlpha "AB" and leagueCount "12". A string with no digits leaves
        // leagueCount at its previous value.
        string patternAlpha = @"[a-zA-Z]+";
        string patternNumber = @"\d+";

        Match matchNumber = Regex.Match(currentLeague, patternNumber);
        if (matchNumber.Success)
        {
            leagueCount = matchNumber.Value;            
        }
        Match matchAlpha = Regex.Match(currentLeague, patternAlpha);
        if (matchAlpha.Success)
        {
            leagueNameAlpha = matchAlpha.Value;           
        }

        leagueText.text = HomeScene.instance.leagueText.text;
        leagueCountText.text = leagueCount.ToString();
        lpText.text = ((LeagueManager.Instance.getUserDetails.data.battle_data.leaguePoints)).ToString();
        toNextText.text = ((LeagueManager.Instance.getUserDetails.data.league_data.pointsToNextLeague)).ToString();
      
        var leagueName = LeagueManager.Instance.getUserDetails.data.league_data.leagueName;
        // An empty league name leaves the badge as it was; nothing hides it here.
        if(leagueName != "")
        {
            badgeIcon.sprite = LeagueManager.Instance.GetLeagueBadge(leagueName);
            badgeIcon.gameObject.SetActive(true);
        }
       
        for(int i=0; i < leaderBoardRoot.data.rows.Count; i++)
        {
            GameObject userEntry = Instantiate(userPrefab, contentParent);
            instantiatedObjects.Add(userEntry);
            LeaderboardTextHolder _userEntry = userEntry.GetComponent<LeaderboardTextHolder>();
            _userEntry.rankText.text = (leaderBoardRoot.data.rows[i].rank).ToString();
            // The avatar index from the server is used directly as a position in avatarItems.
            _userEntry.avatarImage.sprite = AvatarManager.instance.avatarItemsListObject.avatarItems[leaderBoardRoot.data.rows[i].avatar.index].avatarGameplayCutout;


            // If this row's league has no digits, leagueNum keeps the previous row's digits. For
            // leagues containing "Trial", the number badge is hidden below.
            var userLeague = (leaderBoardRoot.data.rows[i].league).ToString();
            string pattern = @"\d+";

            Match match = Regex.Match(userLeague, pattern);
            if (match.Success)
            {
                leagueNum = match.Value;
            }
            _userEntry.lpText.text = ((leaderBoardRoot.data.rows[i].rating)).ToString();
            _userEntry.duelText.text = ((leaderBoardRoot.data.rows[i].battles)).ToString();
            _userEntry.winText.text = ((leaderBoardRoot.data.rows[i].wins)).ToString();
            _userEntry.loseText.text = ((leaderBoardRoot.data.rows[i].loose)).ToString();
            _userEntry.drawText.text = ((leaderBoardRoot.data.rows[i].draw)).ToString();
            _userEntry.streakText.text = ((leaderBoardRoot.data.rows[i].winningStreak)).ToString();
            var rating = leaderBoardRoot.data.rows[i].rating;
            var battle = leaderBoardRoot.data.rows[i].battles;
            var league = (leaderBoardRoot.data.rows[i].league).ToString();
            _userEntry.numberUI.SetActive(true);
            _userEntry.numberText.text = leagueNum;
            _userEntry.leagueImage.sprite = LeagueManager.Instance.GetLeagueBadge(league);
            if(league.Contains("Trial"))
            {
                _userEntry.numberUI.SetActive(false);
            }
          
            
            if (string.IsNullOrEmpty((leaderBoardRoot.data.rows[i].name)))
            {
                _userEntry.nameText.text = "No Name";
            }
            else
            {
                _userEntry.nameText.text = ((leaderBoardRoot.data.rows[i].name)).ToString();
                

            }

            // The player's own rank is rewritten on every row with the same value. It shows "--"
            // when both HomeScene labels read "0". If the page has no rows, it is not updated.
            if (HomeScene.instance.ratingsText.text.Equals("0") && (HomeScene.instance.TotalBattle.text.Equals("0")))
            {
                rankText.text = "--";
            }
            else
            {
                rankText.text = ((LeagueManager.Instance.getUserDetails.data.battle_data.rank)).ToString();
            }

            // Overrides the rank set above: a row with zero rating and zero battles shows "--"
            // instead of its rank.
            if (rating == 0 && battle == 0)
            {
                _userEntry.rankText.text = "--";
            }
            else
            {
                _userEntry.rankText.text = leaderBoardRoot.data.rows[i].rank.ToString();

            }
        }
    }

    /// <summary>
    /// Rebuilds the series-wide list for serieId and numbers the entries from 1.
    /// </summary>
    private IEnumerator GetAllUserListAPI(int serieId)
    {
        Debug.Log("clicked");

        if (leadrboardPlayerContent.transform.childCount > 0)
        {
            foreach (Transform child in leadrboardPlayerContent.transform)
            {
                Destroy(child.gameObject);
            }
        }

        UnityWebRequest request = new UnityWebRequest(UserRegisterationManager.currentAPI + "users/get-all-user-league-rank-by-series/" + serieId);
        request.SetRequestHeader("Authorization", authToken);
        request.downloadHandler = new DownloadHandlerBuffer();
        yield return request.SendWebRequest();
        // On a request error only the log runs. The code after this if/else still uses whatever
        // getAllUserList and getUserDetails already hold.
        if (request.error != null)
        {
            Debug.Log(request.error);
        }
        else
        {
            Debug.Log(request.downloadHandler.text);
            var settings = new Newtonsoft.Json.JsonSerializerSettings();
            settings.NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore;
            getAllUserList = JsonConvert.DeserializeObject<TCGServerClasses.GetUserListInLeague>(request.downloadHandler.text, settings);

        }

        // Needs getUserDetails to be loaded with at least one entry in userLeagues.
        playerInfo.SetUI(getUserDetails.data.userLeagues[0].rankBySeries);
        if (getAllUserList.data.count > 0)
        {
            for (int i = 0; i < getAllUserList.data.rows.Count; i++)
            {
                if (string.IsNullOrEmpty(getAllUserList.data.rows[i].name))
                {
                    getAllUserList.data.rows[i].name = "NO NAME";
                }
                GameObject playerDetailsObj = Instantiate(leadrboardPlayer, Vector3.zero, Quaternion.identity, leadrboardPlayerContent.transform);
                LeaderboardPlayerDetails playerDetails = playerDetailsObj.GetComponent<LeaderboardPlayerDetails>();
                if (playerDetails != null)
                {
                    playerDetails.userDetailsData = getAllUserList.data.rows[i];
                    playerDetails.PopulateInfo( i + 1 );
                }

            }
        }
    }

    /// <summary>
    /// Lists the user's battles for one series. An error ends the coroutine with the container
    /// already emptied.
    /// </summary>
    private IEnumerator GetUserBattleLog(int serieId)
    {
        Debug.Log("clicked");

        if (battleLogContent.transform.childCount > 0)
        {
            foreach (Transform child in battleLogContent.transform)
            {
                Destroy(child.gameObject);
            }
        }
        UnityWebRequest request = new UnityWebRequest(UserRegisterationManager.currentAPI + "users/get-all-battles/" + serieId);
        request.SetRequestHeader("Authorization", authToken);
        request.downloadHandler = new DownloadHandlerBuffer();
        yield return request.SendWebRequest();
        if (request.error != null)
        {
            Debug.Log(request.error);
            yield break;
        }
        else
        {
            Debug.Log(request.downloadHandler.text);
            var settings = new Newtonsoft.Json.JsonSerializerSettings();
            settings.NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore;
            getAllBattleLog = JsonConvert.DeserializeObject<TCGServerClasses.GetBattlesDetails>(request.downloadHandler.text, settings);
        }


        Debug.Log("ALL battle log total data:" + getAllBattleLog.data.Count);
        if (getAllBattleLog.data.Count > 0)
        {
            for (int i = 0; i < getAllBattleLog.data.Count; i++)
            {
                GameObject battleLogPlayerObj = Instantiate(battleLogPrefab, Vector3.zero, Quaternion.identity, battleLogContent.transform);
                BattleLogBattleDetails playerDetails = battleLogPlayerObj.GetComponent<BattleLogBattleDetails>();
                if (playerDetails != null)
                {
                    playerDetails.getUserBattleLogDetails = getAllBattleLog.data[i];
                    // Battle entries receive a zero-based index, unlike the one-based index passed
                    // to PopulateInfo.
                    playerDetails.PopulateBattleLog(i);
                }
            }
        }
    }

    /// <summary>
    /// Same flow as GetUserBattleLog, but the URL carries both series and league, and the entries
    /// go to topBattlesContent.
    /// </summary>
    private IEnumerator GetTopBattles(int serieId, int leagueId)
    {

        if (topBattlesContent.transform.childCount > 0)
        {
            foreach (Transform child in topBattlesContent.transform)
            {
                Destroy(child.gameObject);
            }
        }
        UnityWebRequest request = new UnityWebRequest(UserRegisterationManager.currentAPI + "users/top-battles/" + serieId + "/" + leagueId);
        request.SetRequestHeader("Authorization", authToken);
        request.downloadHandler = new DownloadHandlerBuffer();
        yield return request.SendWebRequest();
        if (request.error != null)
        {
            Debug.Log(request.error);
            yield break;
        }
        else
        {
            Debug.Log(request.downloadHandler.text);
            var settings = new Newtonsoft.Json.JsonSerializerSettings();
            settings.NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore;
            getTopBattles = JsonConvert.DeserializeObject<TCGServerClasses.GetBattlesDetails>(request.downloadHandler.text, settings);
        }


        Debug.Log("top battle total data:" + getTopBattles.data.Count);
        if (getTopBattles.data.Count > 0)
        {
            for (int i = 0; i < getTopBattles.data.Count; i++)
            {
                GameObject battleLogPlayerObj = Instantiate(battleLogPrefab, Vector3.zero, Quaternion.identity, topBattlesContent.transform);
                BattleLogBattleDetails playerDetails = battleLogPlayerObj.GetComponent<BattleLogBattleDetails>();
                if (playerDetails != null)
                {
                    playerDetails.getUserBattleLogDetails = getTopBattles.data[i];
                    playerDetails.PopulateBattleLog(i);
                }

            }
        }
    }

    public void OnCheckExtrasBtnClick()
    {
        extrasPanel.SetActive(true);
    }

    /// <summary>
    /// Disables the clicked tab button, enables every other one and records its index in
    /// panelIndex. A button that is not in the list leaves all buttons enabled and panelIndex
    /// unchanged.
    /// </summary>
    public void UpdateSelectedButtonStatus(Button btn)
    {
        for (int i = 0; i < buttons.Count; i++)
        {
            if (buttons[i].gameObject != btn.gameObject)
            {
                buttons[i].interactable = true;
            }
            else
            {
                panelIndex = i;
                buttons[i].interactable = false;
            }
        }
    }

    public void OnLeaderboardBtnClick()
    {
        topBattlesScrollView.horizontalNormalizedPosition = 0;
        leagueWiseScrollView.horizontalNormalizedPosition = 0;
        // seriesId is zero-based here and is sent to the server as seriesId + 1.
        StartCoroutine(GetAllUserListAPI(seriesId + 1));
    }

    public void OnClickBattleLog()
    {
        topBattlesScrollView.horizontalNormalizedPosition = 0;
        leagueWiseScrollView.horizontalNormalizedPosition = 0;
        StartCoroutine(GetUserBattleLog(seriesId + 1));
    }

    //top battles against number clicked
    public void OnClickTopBattles(int topBattleLeagueId)
    {
        // topBattleLeagueId is one-based: the button at index topBattleLeagueId - 1 is disabled
        // and the rest are enabled. The request and the header labels start together, so the
        // labels update before the data arrives.
        leagueWiseScrollView.horizontalNormalizedPosition = 0;
        Debug.Log("Series Id:" + (seriesId.ToString()));
        Debug.Log("clicked");

        for (int i = 0; i < topBattleLeagueButtons.Count; ++i)
        {
            if (i != topBattleLeagueId - 1)
            {
                topBattleLeagueButtons[i].interactable = true;
            }
            else
            {
                topBattleLeagueButtons[i].interactable = false;
            }
        }
        StartCoroutine(GetTopBattles(seriesId + 1, topBattleLeagueId));
        TopBattleBlackBoxData(topBattleLeagueId);
        Debug.Log("clicked");
    }


    //league wise leaderboard number clicked
    Coroutine cor;
    /// <summary>
    /// Stops the running league request before starting another, so an earlier, slower response
    /// cannot fill the list after a later click. leagueId is one-based, as in OnClickTopBattles.
    /// </summary>
    public void OnClickLeagueWiseLeaderboard(int leagueId)
    {
        topBattlesScrollView.horizontalNormalizedPosition = 0;
        Debug.Log("Series Id:" + (seriesId.ToString() + (1).ToString()));
        Debug.Log("clicked");

        for (int i = 0; i < leagueButtons.Count; i++)
        {
            if (i != leagueId - 1)
            {
                leagueButtons[i].interactable = true;
            }
            else
            {
                leagueButtons[i].interactable = false;
            }
        }

        if (cor != null)
        {
            StopCoroutine(cor);
            cor = null;
        }
        cor = StartCoroutine(GetUserListInLeagueAPI(leagueId, seriesId + 1));
    }

    /// <summary>
    /// Destroys the global-ranking rows and resets currentPage to 0, so reopening starts again at
    /// page 1 without a bound check. leaderBoardRoot keeps the last page.
    /// </summary>
    public void OnClickBackButton()
    {
        LeagueManager.Instance.GetUserDetailsAPI_New();
        foreach (GameObject obj in instantiatedObjects)
        {
            Destroy(obj);
        }

        instantiatedObjects.Clear();
        currentPage = 0;
    }


    /// <summary>
    /// Sets the league header for a one-based id. The loop body ignores i, so it writes the same
    /// values once per league button. The enum is indexed at id - 1. The rating is the minimum of
    /// gameLeagues[0] for id 1 and of gameLeagues[(id - 1) * 3 - 2] otherwise, so ids 2, 3 and 4
    /// read indexes 1, 4 and 7.
    /// </summary>
    public void blackBoxData(int id)
    {
        for (int i = 0; i < leagueButtons.Count; ++i)
        {
            if ((id - 1) == 0)
            {
                leagueName.text = CustomLocalization.Instance.GetText(((GameLeaguesNameByGroup)(id - 1)).ToString());
                leagueRating.text = LeagueManager.Instance.gameLeagues[0].range.min.ToString();
            }
            else
            {
                Debug.Log("id:" + id);
                Debug.Log("League name:" + ((GameLeaguesNameByGroup)(id - 1)).ToString());
                leagueName.text = CustomLocalization.Instance.GetText(((GameLeaguesNameByGroup)(id - 1)).ToString());
                int index = ((id - 1) * 3) - 2;
                leagueRating.text = LeagueManager.Instance.gameLeagues[index].range.min.ToString();
            }
        }
    }

    /// <summary>
    /// Uses the same mapping as blackBoxData but writes to the top-battle labels; for example, id 3
    /// reads gameLeagues[4].
    /// </summary>
    public void TopBattleBlackBoxData(int id)
    {
        for (int i = 0; i < leagueButtons.Count; ++i)
        {
            if ((id - 1) == 0)
            {
                topBattleLeagueName.text = CustomLocalization.Instance.GetText(((GameLeaguesNameByGroup)(id - 1)).ToString());
                topBattleLeagueRating.text = LeagueManager.Instance.gameLeagues[0].range.min.ToString();
            }
            else
            {
                int index = ((id - 1) * 3) - 2; ;
                topBattleLeagueName.text = CustomLocalization.Instance.GetText(((GameLeaguesNameByGroup)(id - 1)).ToString());
                topBattleLeagueRating.text = LeagueManager.Instance.gameLeagues[index].range.min.ToString();
            }
        }
    }

}

/// <summary>
/// Page payload of the global ranking. count is the total that GenerateURL uses to stop paging, and
/// rows holds only the current page.
/// </summary>
[Serializable]
public class leaderBoadData
{
    
    public int count;
    public List<LeaderboardResponse> rows;
}

[System.Serializable]
public class LeaderboardResponse
{
    public int rating;
    public int rank;
    public int leagueId;
    public string league;
    public int battles;
    public int wins;
    public int loose;
    public int draw;
    /// <summary>
    /// Nullable, so a JSON null or a missing value leaves it null rather than 0.
    /// </summary>
    public int? seasonId;
    public int userId;
    public int winningStreak;
    public string name, tcgAvatar;
    public int leagueRank;
    public Avatar avatar;
}

[System.Serializable]
public class Avatar
{
    public string name;
    /// <summary>
    /// Position in AvatarManager's avatarItems list, read in ShowDataInUI.
    /// </summary>
    public int index;
}
/// <summary>
/// Top-level shape of the global-rank response deserialized in GetLeaderboardDataCoroutine.
/// </summary>
[System.Serializable]
public class LeaderBoardRoot
{
    public bool success;
    public leaderBoadData data;
    public string msg;
}
