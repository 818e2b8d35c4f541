/*
 * Drives the home screen of a card-game client. On load it sets up the avatar, requests user
 * details, restores saved decks from decks.json and starts a polling loop that watches
 * connectivity, a lost duel and the client version. The play button runs a chain of gates: user
 * details, craft cards, a saved name, a valid and owned default deck, the league lock, no
 * unfinished duel, enough fuel, deck rules, then the server's battle-restriction and daily-count
 * checks. A failing gate re-enables the buttons and usually shows a popup whose close clears
 * isPlayBtnClicked. Passing every gate shows TossSceneObject and sets PlayButtonPressed, which
 * then blocks most other home handlers. Other handlers cover game-mode switching, email OTP
 * verification with a lockout, season info, daily rewards and logout.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using CCGKit;
using DG.Tweening;
using Fusion.Sample.DedicatedServer;
using Newtonsoft.Json;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class HomeScene : BaseScene
{
    /// <summary>
    /// Static handle set in Awake, so the most recently awakened HomeScene replaces any earlier
    /// one.
    /// </summary>
    public static HomeScene instance;
    [SerializeField]
    private TMP_InputField playerNameInputField;
    [SerializeField]
    private TMP_InputField settingPlayerNameInputField;

    public GameObject settingSection;
    public GameObject arenaSection;
    /// <summary>
    /// Localized league name plus its tier digit, for example a localized "Silver" followed by "3";
    /// it is written only by ShowPlayerData.
    /// </summary>
    public string league;
    public Button _Logout;
    public string TossSceneName = "_TossScene";
    /// <summary>
    /// Starts at 5 but GetUserBattleCount overwrites it with the server's maxBattleCount before
    /// comparing it with BattleCount.
    /// </summary>
    public int MaxBattleCount = 5;
    public int BattleCount;
    /// <summary>
    /// Hours, minutes and seconds left until the daily battle limit resets, taken from the server's
    /// diff in GetUserBattleCount and read by countdown.
    /// </summary>
    int timeHours;
    int timeMinutes;
    int timeSeconds;
    public bool ConnectionCanceled;
    /// <summary>
    /// When true, LogOutIE quits the application after a successful logout instead of loading
    /// SplashScene; the quit button and the Yes button of OnQuitButtonPressed set it.
    /// </summary>
    bool quite;
    /// <summary>
    /// Set to true once every play gate has passed and the toss object is shown; from then on
    /// refresh, help, mode switches, toggles, marketplace links and the treasure box return at
    /// once. No method in this class sets it back to false.
    /// </summary>
    public bool PlayButtonPressed = false;
    /// <summary>
    /// Each entry must carry a Button component, because DisablePlayButton and EnablePlayButton
    /// fetch it with GetComponent on every call.
    /// </summary>
    public List<UnityEngine.GameObject> PlaybuttonInteractableButtons = new List<UnityEngine.GameObject>();

    public GameObject ToggleGroup;
    public Button playButton;
    public TextMeshProUGUI Rank;
    public TextMeshProUGUI ratingsText;
    public TextMeshProUGUI leagueText;
    public TextMeshProUGUI leagueText2;
    public TextMeshProUGUI TotalWins;
    public TextMeshProUGUI TotalBattle;
    public TextMeshProUGUI Lose;
    public TextMeshProUGUI Draw;
    public TextMeshProUGUI fuel;
    public TextMeshProUGUI xeta;
    public TextMeshProUGUI fuel1;
    public TextMeshProUGUI xeta1;
    public TextMeshProUGUI winStreak;
    public TextMeshProUGUI nextText;
    public Toggle lockCardToggle;
    public Button deckToggle;
    public GameObject quitpannel;

    public GameObject dropDownGameObject;
    public GameObject gameModeLine;
    public GameObject HomeScreenCanvas;
    public GameObject gameModeOptions;
    public GameObject ArenaSectionGameObj;
    public Button LeagueButton;
    public Button CasualButton;
    public Sprite LeagueSelectionHighlight;
    public Sprite LeagueSelectionNormal;
    public Advanced_InputNavigator ArenaSectionInputNav;
    public Advanced_InputNavigator GameModeSectionInputNav;
    public Sprite dropDown_Cuttedimage;
    public Sprite dropDown_Normalimage;
    public Image league_Badge;
    public Image badgeImage;
    public Dropdown mode;
    public Sprite DropDownNormalSprite;
    /// <summary>
    /// True until OnClickRefreshButton first runs; OnPlayButtonPressed triggers a refresh only
    /// while it is still true, so only the first press after load refetches.
    /// </summary>
    public bool isAPIFire = true;

    /// <summary>
    /// Objects tagged playerCam; Awake enables the Camera on the first one found and leaves the
    /// rest as they are.
    /// </summary>
    GameObject[] camera;
    public LeaderboardManager leaderboardManager;
    public string playerEmail;
    public EditInputField homeEditNameObject;
    public TMP_InputField emailInputField;
    public GameObject emailVerifyOtpPanel;
    public GameObject verifyButton;
    public GameObject verifiedButton;
    public Button verify_Button_popup;
    public GameObject AvatarSelectionPanel;
    public Image avatar;
    public Image namePanelAvatar;
    public Image settingsPanelAvatar;
    public TMP_InputField firstTimeLoginNameInputField;
    public TMP_Text nameText;
    public CharacterSelection characterSelection;
    TCGServerClasses.GetUserDetails getUserDetails;
    /// <summary>
    /// Parsed response of GetUserDetailsAPI, kept only for its avatar_index.
    /// </summary>
    GetUserDetailsResponse _getUserDetails;
    public GameObject TossSceneObject;
    public GameObject backButton_AvatarScreen;
    public GameObject shopScreen;
    public TMP_Dropdown fuelDropdown;
    public UserDetail userdata;
    public PopupOneButton popup;
    PopupOneButton attentionPopUp;
    /// <summary>
    /// Becomes true after the polling loop has started CheckForUpdate, so the version check runs at
    /// most once per scene.
    /// </summary>
    bool updateCheckBool;
    /// <summary>
    /// Set to false when the offline popup opens; the first online tick afterwards refetches user
    /// details once and sets it back to true.
    /// </summary>
    bool isInternetConnected;
    public GameObject setplayerNameScreen;
    /// <summary>
    /// Re-entry guard for OnPlayButtonPressed; popup onClosed handlers and failed restriction or
    /// count requests clear it so the player can try again.
    /// </summary>
    public bool isPlayBtnClicked;
    public bool lockLeagueMode;
    /// <summary>
    /// Working copy of the owned card UIDs; OnCardDetails removes one entry per matched deck card.
    /// </summary>
    public List<string> ownerTempUId;
    int cardCount;
    /// <summary>
    /// True while the game-mode open animation runs, so repeated presses cannot start a second
    /// copy.
    /// </summary>
    bool isGameModeCoroutineRunning;
    /// <summary>
    /// Handle to WaitForApiResponse, kept so closing the wait popup can stop it.
    /// </summary>
    Coroutine waitCoroutine;
    /// <summary>
    /// Trimmed address from ClickOnVerifyEmail; resend and OTP verification reuse it, so it must be
    /// set before either runs.
    /// </summary>
    string email;
    /// <summary>
    /// One input per OTP part; ClickOnVerifyOtp concatenates their texts in list order.
    /// </summary>
    public List<TMP_InputField> otpVerifiEmail;
    /// <summary>
    /// Chooses where VerifyEmailAdress reports errors: the PIN error text when resending, a popup
    /// when sending the first time.
    /// </summary>
    bool isResend;
    public GameObject SendAgainBtn;

    /// <summary>
    /// Decks read from decks.json in Start; HandlePreviouslyCreatedDecks later replaces it with the
    /// current mode's subset.
    /// </summary>
    public List<Deck> playerDecks = new List<Deck>();
    /// <summary>
    /// FullSerializer instance used both to read decks.json in Start and to write it in
    /// SaveDeckWithoutValidation.
    /// </summary>
    FullSerializer.fsSerializer serializer = new FullSerializer.fsSerializer();
	
    public List<LibraryCards> libraryCards = new List<LibraryCards>();

    protected override void Awake()
    {
        instance = this;
        // Play stays disabled until ShowPlayerData has rendered the user's data and turns it back
        // on.
        playButton.interactable = false;

        // AvatarManager receives this scene's carousel; SetAvatarIndex later reads its centerIndex
        // to pick the chosen avatar.
        AvatarManager.instance.characterSelection = characterSelection;

        // The avatar and both badges stay hidden until GetUserDetailsAPI or ShowPlayerData gives
        // them sprites and shows them.
        avatar.gameObject.SetActive(false);
        league_Badge.gameObject.SetActive(false);
        badgeImage.gameObject.SetActive(false);

        // A new-login user who has not logged in this session gets the avatar picker with no back
        // button; a returning user fetches details instead. A new-login user with alreadyLogin set
        // gets neither.
        if (UserStatics.user.new_login)
        {
            if (!UserDataManager.Instance.alreadyLogin)
            {
                AvatarSelectionPanel.SetActive(true);
                backButton_AvatarScreen.SetActive(false);
            }
        }
        else
        {
            GetUserDetailsAPI();
        }

        // Only the first object tagged playerCam has its Camera enabled; with no such object
        // nothing happens.
        camera = GameObject.FindGameObjectsWithTag("playerCam");
        if (camera.Length != 0)
        {
            camera[0].GetComponent<Camera>().enabled = true;
        }

        // Writes the ShouldLockCards preference from the toggle's state at load, so the preference
        // matches what the screen shows.
        UpdateLockCardModuleStatus(lockCardToggle);
        base.Awake();

        // Registers OnSceneLoad so every later scene load stops all running tweens.
        SceneManager.sceneLoaded += OnSceneLoad;
        // The deck-builder path in OnToggleButtonPressed opens only once this counter reaches 9,
        // so resetting it here makes that path wait for fresh card data.
        LeagueManager.Instance.getOwnCardsApiCount = 0;
        LeagueManager.Instance.GetUserDetailsAPI_New();

        // Fills the reward badge and treasure box state; ShowTreasureBoxPopUp reads the stored
        // response.
        GetDailyUnclaimedRewards();
    }

    private void OnSceneLoad(Scene scene, LoadSceneMode mode)
    {
        // Stops every active tween, not only this scene's, each time any scene finishes loading.
        DOTween.KillAll();
    }

    protected override void Start()
    {
        base.Start();
        // With getCraftCards false, OnPlayButtonPressed refuses to proceed until it is set true
        // again.
        UserDataManager.Instance.getCraftCards = false;
        PhotonNetworkManager.Instance.AI = false;
        if (OnlineMultiplayerManager.Instance != null) {
            OnlineMultiplayerManager.Instance.ClearPlayerFromList();
        }
        EventManager.OnChangeSceneSound();
        LeagueManager.Instance.homeScene = this;
        // Maps the stored game type to a dropdown index: GameType1 to 0, GameType2 to 1, GameType3
        // to 2, the reverse of the UpdateGamemode setter.
        if (OnlineMultiplayerManager.currentType == OnlineMultiplayerManager.GameType.GameType3)
            mode.value = 2;
        if (OnlineMultiplayerManager.currentType == OnlineMultiplayerManager.GameType.GameType2)
            mode.value = 1;
        if (OnlineMultiplayerManager.currentType == OnlineMultiplayerManager.GameType.GameType1)
            mode.value = 0;

        Application.targetFrameRate = 60;
        // Raises the DOTween capacity to 500 tweens and 50 sequences before the home animations
        // start.
        DOTween.SetTweensCapacity(500, 50);

        settingPlayerNameInputField.text = PlayerPrefs.GetString("player_name");
        GameManager.Instance.Initialize();

        // decks.json in persistent storage holds every saved deck; it is parsed into a List<Deck>
        // and shared with GameManager. Without the file the shared list is emptied so decks from
        // an earlier session do not linger.
        string filePath = Application.persistentDataPath + "/decks.json";
        if (File.Exists(filePath))
        {
            StreamReader streamReader = new StreamReader(filePath);
            FullSerializer.fsData data = FullSerializer.fsJsonParser.Parse(streamReader.ReadToEnd());

            object deserialized = null;
            serializer.TryDeserialize(data, typeof(List<Deck>), ref deserialized).AssertSuccessWithoutWarnings();
            streamReader.Close();

            GameManager.Instance.playerDecks = deserialized as List<Deck>;
            playerDecks = GameManager.Instance.playerDecks;
        }
        else
        {
            GameManager.Instance.playerDecks.Clear();
        }
        // Removes the demo human and AI player objects left from a previous match, if present.
        if (FindObjectOfType<DemoHumanPlayer>() != null)
        {
            Destroy(FindObjectOfType<DemoHumanPlayer>().gameObject);
        }
        if (FindObjectOfType<DemoAIPlayer>() != null)
        {
            Destroy(FindObjectOfType<DemoAIPlayer>().gameObject);
        }

        // League data is loaded only when the mode is League; casual mode skips it.
        if (OnlineMultiplayerManager.mode == OnlineMultiplayerManager.GameMode.League)
        {
            DisplayPlayerLeagueData();
        }

        StartCoroutine(checkInternet());
        // Clears userdata on each visit to the home screen.
        userdata = null;

        // The unexpected-end popup appears only when a message exists and the match did not end by
        // connection cancel, surrender or normal end. Clearing the message afterwards makes it
        // show only once.
        if (!string.IsNullOrEmpty(PhotonNetworkManager.Instance.gameEndedUnexpected) &&
            !UnityEngine.Object.FindObjectOfType<ClientManager>().ConnectionCanceled &&
            !LeagueManager.Instance.GameSurrender &&
            !LeagueManager.Instance.NormalGameEnd)
        {
            ShowGameEndedUnexpectedPopup(PhotonNetworkManager.Instance.gameEndedUnexpected);
            PhotonNetworkManager.Instance.gameEndedUnexpected = null;
        }
        // The surrender and cancel flags are reset after the check above, so they affect only the
        // visit that follows the match.
        LeagueManager.Instance.GameSurrender = false;
        if (ClientManager.Singleton != null)
        {
            ClientManager.Singleton.ConnectionCanceled = false;
        }

        GetSeasonAPIData();
        AvatarInfoAPI.instance.duelID = 0;

        // Highlights the current mode's button and starts the deck check.
        CheckSelectedGameMode();
    }

    IEnumerator checkInternet()
    {
        // Runs every 1.5 seconds for the component's lifetime. Each tick asks the connection
        // tester and handles at most one case, chosen by early returns in this order: offline,
        // back online after the offline popup, lost-duel flag, first version check.
        while (true)
        {
            InternetCheckingManager.Instance._connectionTester.net(internet =>
            {
                if (!internet)
                {
                    // The offline popup opens only when no other popup is showing; it is stored in
                    // the field so the next online tick can find and close it.
                    if (currentPopup == null
                        && !FindObjectOfType<PopupOneButton>() && popup == null)
                    {
                        OpenPopup<PopupOneButton>("_PopupOneButtonNew", popup =>
                        {
                            // The lambda parameter shadows the field, so the field is set through
                            // this.popup.
                            this.popup = popup;
                            popup.headerText.text = "NFTDuel ALERT";
                            popup.gameObject.GetComponent<Image>().enabled = true;
                            popup.text.text = CustomLocalization.Instance.GetText("Connection's glitched. Check your net link, dueler.");
                            popup.onClosed = () => { };
                            isInternetConnected = false;

                        });
                    }
                    return;
                }

                // A stored popup means the offline notice is up; on the first online tick the user
                // details are refetched once, then the notice closes and the field is cleared.
                if (popup != null)
                {
                    if (isInternetConnected == false)
                    {
                        LeagueManager.Instance.GetUserDetailsAPI_New();
                        isInternetConnected = true;
                        Debug.Log("GetUserDetails api called.....");
                    }
                    popup.Close();
                    popup = null;
                    return;
                }

                // The Disconnected flag from the network manager gives a one-time notice that the
                // last duel was lost; it is cleared after handling so the notice does not repeat.
                if (PhotonNetworkManager.Instance.Disconnected)
                {
                    ClosePopup();
                    if (FindObjectOfType<PopupOneButton>() == null)
                    {
                        OpenPopup<PopupOneButton>("_PopupOneButtonNew", popup =>
                        {
                            currentPopup = popup.gameObject;
                            popup.headerText.text = "NFTDuel ALERT";
                            popup.gameObject.GetComponent<Image>().enabled = true;
                            popup.text.text = CustomLocalization.Instance.GetText("Your last duel tanked 'cause the net bailed. Stay connected, stay winning.");
                            popup.onClosed = () => { };
                            popup.button.onClickEvent.AddListener(() =>
                            {
                                popup.Close();
                            });
                            popup.button.gameObject.SetActive(true);
                        });
                    }
                    PhotonNetworkManager.Instance.Disconnected = false;
                    return;
                }

                // The version check starts once, and only when no popup is showing, so it waits
                // until connectivity notices are gone.
                if (!updateCheckBool && currentPopup == null)
                {
                    StartCoroutine(CheckForUpdate());
                    updateCheckBool = true;
                }
            });
            yield return new WaitForSeconds(1.5f);
        }
    }

    public void UpdateUserName() {
        // An empty field leaves the stored name unchanged; otherwise the name is saved to
        // PlayerPrefs and the saved value is passed to the name editor.
        if (firstTimeLoginNameInputField.text != "") {
            PlayerPrefs.SetString("player_name", firstTimeLoginNameInputField.text);
            homeEditNameObject.EditeUserName(PlayerPrefs.GetString("player_name"));
        }
    }

    public void SetAvatar() {
        // All three avatar images use the same entry; avatarIndex must be a valid index into
        // avatarItems or this throws.
        avatar.sprite = AvatarManager.instance.avatarItemsListObject.avatarItems[AvatarManager.instance.avatarIndex].avatarImageFull;
        namePanelAvatar.sprite = AvatarManager.instance.avatarItemsListObject.avatarItems[AvatarManager.instance.avatarIndex].avatarImageFull;
        settingsPanelAvatar.sprite = AvatarManager.instance.avatarItemsListObject.avatarItems[AvatarManager.instance.avatarIndex].avatarImageFull;
    }

    public async void SetAvatarIndex() {
        AvatarManager.instance.SetAvatarIndex();
        // Stores the avatar under the carousel's center as the current choice before the two
        // server updates.
        AvatarManager.instance.currentlySelectedAvatar = AvatarManager.instance.GetAvatarItems(characterSelection.centerIndex);

        // The second update starts only after the first completes; as an async void method, its
        // errors cannot be observed by the caller.
        await AvatarInfoAPI.instance.UpdateAvatarAPI(AvatarManager.instance.currentlySelectedAvatar.avatarName, AvatarManager.instance.avatarIndex);
        await AvatarInfoAPI.instance.UpdateNewLoginStatus();
    }

    private async void GetUserDetailsAPI() {
        // An empty or null result leaves the avatar hidden; Ignore keeps default field values
        // where the JSON holds nulls.
        var result = await PlayerRepository.GetUserDetailsAPI_New(UserRegisterationManager.currentAPI, PlayerPrefs.GetString("LoginToken"), UserStatics.walletAddress);
        if (!string.IsNullOrEmpty(result)) {
            var settings = new JsonSerializerSettings {
                NullValueHandling = NullValueHandling.Ignore
            };
            _getUserDetails = JsonConvert.DeserializeObject<GetUserDetailsResponse>(result, settings);
            Debug.Log("_getUserDetails avatar index : " + _getUserDetails.data.avatar_index);
            // The server's avatar_index becomes the shared index, then drives the main and
            // settings avatar sprites.
            AvatarManager.instance.avatarIndex = _getUserDetails.data.avatar_index;
            avatar.sprite = AvatarManager.instance.avatarItemsListObject.avatarItems[AvatarManager.instance.avatarIndex].avatarImageFull;
            avatar.gameObject.SetActive(true);
            settingsPanelAvatar.sprite = AvatarManager.instance.avatarItemsListObject.avatarItems[AvatarManager.instance.avatarIndex].avatarImageFull;
        }
    }
    public void OpenShopScreen() {
        shopScreen.SetActive(true);
    }
    public void CloseShopScreen() {
        shopScreen.SetActive(false);
    }
    public void BuyCards() { }
    public void BuyFuel() { }
    public void BuyLPShield() { }

    public void SetPlayerName() {
        // Empty names are rejected first; names made only of digits come next, so "123" is refused
        // and "a1" passes. A name of only spaces passes both checks.
        if (string.IsNullOrEmpty(firstTimeLoginNameInputField.text)) {
            OpenPopup<PopupOneButton>("_PopupOneButton", popup => {
                popup.headerText.text = CustomLocalization.Instance.GetText("NFTDuel ALERT");
                popup.text.text = CustomLocalization.Instance.GetText("Name should not be empty");
                popup.buttonText.text = "OK";
                popup.button.onClickEvent.AddListener(() => {
                    popup.Close();
                });
            });
            return;
        }
        if (firstTimeLoginNameInputField.text.All(char.IsDigit)) {
            OpenPopup<PopupOneButton>("_PopupOneButton", popup => {
                popup.headerText.text = CustomLocalization.Instance.GetText("NFTDuel ALERT");
                popup.text.text = CustomLocalization.Instance.GetText("Please enter at least 1 alphabet");
                popup.buttonText.text = "OK";
                popup.button.onClickEvent.AddListener(() => {
                    popup.Close();
                });
            });
            return;
        }
        // NewLoginDone schedules a refresh 0.2 seconds later and OnClickRefreshButton refreshes
        // now, so user details are requested twice.
        NewLoginDone();
        UpdateUserName();
        OnClickRefreshButton();
        nameText.text = firstTimeLoginNameInputField.text;
        setplayerNameScreen.SetActive(false);
    }

    public void ShowPlayerData() {
        // The fuel string is parsed with the invariant culture and cast to int, dropping the
        // fraction: "1234.9" becomes 1234 and shows as "1,234".
        long fuelData = (int)float.Parse(LeagueManager.Instance.getUserDetails.data.battle_data.fuel, System.Globalization.CultureInfo.InvariantCulture);
        fuel1.text = fuel.text = fuelData.ToString("#,##0");

        long xetaData = (int)float.Parse(LeagueManager.Instance.getUserDetails.data.battle_data.xeta, System.Globalization.CultureInfo.InvariantCulture);
        xeta1.text = xeta.text = xetaData.ToString("#,##0");

        winStreak.text = LeagueManager.Instance.getUserDetails.data.battle_data.winStreak;
        ratingsText.text = LeagueManager.Instance.getUserDetails.data.battle_data.leaguePoints.ToString("#,##0");
        TotalBattle.text = LeagueManager.Instance.getUserDetails.data.battle_data.battles.ToString("#,##0");
        TotalWins.text = LeagueManager.Instance.getUserDetails.data.battle_data.wins.ToString("#,##0");
        Lose.text = LeagueManager.Instance.getUserDetails.data.battle_data.loses.ToString("#,##0");
        Draw.text = LeagueManager.Instance.getUserDetails.data.battle_data.draws.ToString("#,##0");

        // Rank shows "--" only when both the formatted points and battle count read "0", which
        // covers a player with no battles yet.
        if (ratingsText.text.Equals("0") && TotalBattle.text.Equals("0")) {
            Rank.text = "--";
        } else {
            Rank.text = LeagueManager.Instance.getUserDetails.data.battle_data.rank.ToString();
        }

        // The league name may end in a tier digit: "Silver3" splits into "Silver" and '3', while
        // "Trial" ends in a letter and is shown whole. An empty name leaves the badges as they
        // were, and a null name would throw here.
        var _league = LeagueManager.Instance.getUserDetails.data.league_data.leagueName;
        if (_league != "") {

            league_Badge.sprite = LeagueManager.Instance.GetLeagueBadge(_league);
            league_Badge.gameObject.SetActive(true);

            badgeImage.sprite = LeagueManager.Instance.GetLeagueBadge(_league);
            badgeImage.gameObject.SetActive(true);

            string leagueName = _league.Remove(_league.Length - 1);
            char leagueDigit = _league[_league.Length - 1];

            if (char.IsDigit(leagueDigit)) {
                leagueText.text = CustomLocalization.Instance.GetText(leagueName.Trim());
                leagueText2.text = leagueDigit.ToString();
                league = CustomLocalization.Instance.GetText(leagueName.Trim()) + leagueDigit.ToString();
            } else {
                leagueText.text = CustomLocalization.Instance.GetText(LeagueManager.Instance.getUserDetails.data.league_data.leagueName);
                leagueText2.text = "";
                league = CustomLocalization.Instance.GetText(LeagueManager.Instance.getUserDetails.data.league_data.leagueName);
            }
        }

        //Name set here
        homeEditNameObject.deckName.text = string.IsNullOrEmpty(LeagueManager.Instance.getUserDetails.data.userName) ? PlayerPrefs.GetString("player_name") : LeagueManager.Instance.getUserDetails.data.userName;

        nextText.text = LeagueManager.Instance.getUserDetails.data.league_data.pointsToNextLeague;

        avatar.sprite = AvatarManager.instance.avatarItemsListObject.avatarItems[AvatarManager.instance.avatarIndex].avatarImageFull;
        namePanelAvatar.sprite = AvatarManager.instance.avatarItemsListObject.avatarItems[AvatarManager.instance.avatarIndex].avatarImageFull;
        settingsPanelAvatar.sprite = AvatarManager.instance.avatarItemsListObject.avatarItems[AvatarManager.instance.avatarIndex].avatarImageFull;
        avatar.gameObject.SetActive(true);
        // This is where play becomes available after each refresh, since OnClickRefreshButton
        // disables it first.
        playButton.interactable = true;
    }

    public void NewLoginDone() {
        // Marks the first-login flow done locally and repeats the refresh after 0.2 seconds.
        UserStatics.user.new_login = false;
        Invoke(nameof(OnClickRefreshButton), 0.2f);
    }

    public void ClearNameSection() {
        firstTimeLoginNameInputField.text = "";
    }

    public void OnClickRefreshButton() {
        // Ignored once a match is starting. Otherwise play is disabled until ShowPlayerData runs
        // again with fresh details, and isAPIFire is cleared so OnPlayButtonPressed stops forcing
        // refreshes.
        if (PlayButtonPressed)
            return;
        playButton.interactable = false;
        LeagueManager.Instance.GetUserDetailsAPI_New();
        LeagueManager.Instance.GetMatchingTime();
        isAPIFire = false;
    }

    public void ShowGameEndedUnexpectedPopup(string errorMessage) {
        OpenPopup<PopupOneButton>("_PopupOneButton", popup =>
        {
            popup.headerText.text = CustomLocalization.Instance.GetText("NFTDuel ALERT");
            popup.text.text = CustomLocalization.Instance.GetText(errorMessage);
            // Only the system-error message, in English or Japanese, gets a back-to-home button
            // and triggers the log upload; any other message gets a plain OK.
            if (errorMessage == "System's thrown a spanner. Hang on while we sort the glitch." || errorMessage == "システムがスパナを投げました。グリッチを整理する間、ちょっと待ってください") {
                popup.buttonText.text = CustomLocalization.Instance.GetText("BACK TO HOME");
                GameLogger.instance.UploadLogFile();
            } else {
                popup.buttonText.text = CustomLocalization.Instance.GetText("OK");
            }
            popup.button.onClickEvent.AddListener(() =>
            {
                popup.Close();
            });
        });
    }

    public void DisableQuitPanel() {
        quitpannel.SetActive(false);
    }

    public void quit() {
        // Sends the socket disconnect first, then quits the application.
        SocketHandler.Instance.SendDisconnect();
        quite = true;
        if (quite) {
            Application.Quit();
        }
    }

    public void OnDropdownClick() {
        print("DropDownCalled");
        // The dropdown list is built after the click, so the tweak waits in a coroutine.
        StartCoroutine(DropDownTimer());
    }

    public void OnDropDownExit() {
        dropDownGameObject.GetComponent<Image>().sprite = DropDownNormalSprite;
    }

    IEnumerator DropDownTimer() {
        // After two end-of-frame waits the list exists; the code then hides the fourth child of
        // the second content item under the dropdown's fourth child, so it depends on that exact
        // hierarchy.
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        if (dropDownGameObject.transform.GetChild(3).gameObject != null) {
            dropDownGameObject.transform.GetChild(3).GetComponent<ScrollRect>().content.GetChild(1).transform.GetChild(3).gameObject.SetActive(false);
        }
    }

    public void OnClickHelpButton() {
        if (PlayButtonPressed)
            return;

        // Only the "en" language code opens the English manual; every other language gets the
        // Japanese one.
        if (CustomLocalization.Instance.currentLanguage == "en") {
            Application.OpenURL("https://portal.example/blog/manual/nftduel/nftduel-user-manual/");
        } else {
            Application.OpenURL("https://portal.example/blog/ja/manual/nftduel/nftduel-user-manual/");
        }
    }

    void Update() {
        // Fires on every frame the Escape key is held and only shows the quit panel;
        // DisableQuitPanel hides it.
        if (Input.GetKey(KeyCode.Escape)) {
            quitpannel.SetActive(true);
        }
    }

    public void setAI(bool ai) {
        PhotonNetworkManager.Instance.AI = ai;
    }

    public IEnumerator CheckForUpdate() {

        // Asks the server for the version list. On a request error it restarts itself at once, so
        // it keeps retrying until a response arrives.
        UnityWebRequest www = new UnityWebRequest(UserRegisterationManager.currentAPI + "item/v2/get-tcg-version");
        www.downloadHandler = new DownloadHandlerBuffer();
        yield return www.SendWebRequest();

        if (www.error != null) {
            StartCoroutine(CheckForUpdate());
        } else {
            var settings = new JsonSerializerSettings {
                NullValueHandling = NullValueHandling.Ignore
            };
            GetVersion GetVersionResponse = JsonConvert.DeserializeObject<GetVersion>(www.downloadHandler.text, settings);

            // The first version entry describes the server's current state; under maintenance a
            // popup appears and the version comparison is skipped.
            if (GetVersionResponse.data.version[0].isMaintenance) {
                OpenPopup<PopupOneButton>("_PopupOneButtonNew", popup => {
                    popup.headerText.text = "NFTDuel ALERT";
                    popup.text.text = "Server is under maintenance. Please try again after sometime.";
                    popup.button.onClickEvent.AddListener(() => {
                        popup.Close();
                    });
                });
                yield break;
            }

            // When the newest name differs from this client's version, arena navigation is
            // disabled and the update popup opens. Its close button is hidden when this client's
            // entry, searched from index 1, is forceUpdateRestricted; if the client's version is
            // not listed, the prefab's default stays.
            if (GetVersionResponse.data.version[0].name != UserRegisterationManager.CurrentVersion)
            {
                ArenaSectionGameObj.GetComponent<Advanced_InputNavigator>().enabled = false;
                OpenPopup<PopupOneButton>("_PopupUpdateNew", popup => {
                    for (int i = 1; i < GetVersionResponse.data.version.Count; i++) {
                        if (GetVersionResponse.data.version[i].name == UserRegisterationManager.CurrentVersion) {
                            if (GetVersionResponse.data.version[i].forceUpdateRestricted) {
                                popup.closeButton.gameObject.SetActive(false);
                            } else {
                                popup.closeButton.gameObject.SetActive(true);
                            }
                        } else {
                            Debug.Log("===Version not added");
                        }
                    }
                    popup.onClosed = () => { };

                });
            }
        }
    }

    public async void ResetGameData() {
        // Resets league progress on the server and refetches user details when a response arrives.
        var result = await PlayerRepository.ResetLeague(UserRegisterationManager.currentAPI, PlayerPrefs.GetString("LoginToken"), 1);
        if (result != null) {
            LeagueManager.Instance.GetUserDetailsAPI_New();
        }
    }

    public async void ResetBattlecount() {
        var result = await PlayerRepository.ResetBtl(UserRegisterationManager.currentAPI, PlayerPrefs.GetString("LoginToken"));
    }

    void OnEnable() {
        // Each enable sets the toss scene to continue in P2P mode and attaches the treasure box
        // handler.
        TossSceneManager.switchermode = TossSceneManager.nextScene.P2P;
        treasureBoxButton.onClick.AddListener(ShowTreasureBoxPopUp);
    }

    public void OnSetPlayerName() {
        PlayerPrefs.SetString("player_name", playerNameInputField.text);
    }
    public void OnSetPlayerNamefromSettingPanel() {
        PlayerPrefs.SetString("player_name", settingPlayerNameInputField.text);
    }

    public void DisablePlayButton() {
        // Besides play and the listed buttons, this also locks the TMP_Dropdown on
        // dropDownGameObject.
        playButton.interactable = false;
        for (int i = 0; i < PlaybuttonInteractableButtons.Count; i++) {
            PlaybuttonInteractableButtons[i].gameObject.GetComponent<Button>().interactable = false;
        }
        dropDownGameObject.GetComponent<TMP_Dropdown>().interactable = false;
    }

    public void EnablePlayButton() {
        playButton.interactable = true;
        for (int i = 0; i < PlaybuttonInteractableButtons.Count; i++) {
            PlaybuttonInteractableButtons[i].gameObject.GetComponent<Button>().interactable = true;
        }

    }

    public async void OnPlayButtonPressed() {
        // Any running client is stopped before a new attempt, so a previous connection does not
        // carry into the next match.
        if (ClientManager.Singleton != null) {
            ClientManager.Singleton.StopClient();
        }

        DisablePlayButton();
        // Only the first press after load refreshes user details; later presses use what is
        // already loaded.
        if (isAPIFire == true) {
            OnClickRefreshButton();
        }

        // League play needs user details loaded; this early exit and the craft-card one below
        // return before isPlayBtnClicked is set.
        if (OnlineMultiplayerManager.mode == OnlineMultiplayerManager.GameMode.League &&
           LeagueManager.Instance.getUserDetails == null) {
            EnablePlayButton();
            return;
        }

        if (UserDataManager.Instance.getCraftCards == false || UserDataManager.Instance.GetCraftCardsSuccessBool() == false) {
            EnablePlayButton();
            return;
        }

        // The flag is set before any awaits, so a second press during the async checks does
        // nothing; each popup's onClosed clears it again.
        if (!isPlayBtnClicked) {
            isPlayBtnClicked = true;
            // A name still being edited blocks play; the name editor's old name is refreshed from
            // the field and the cursor is restored when the popup closes.
            if (EditInputField.instance.editeMode) {
                EnablePlayButton();
                EditInputField.instance.oldName = playerNameInputField.text;
                OpenPopup<PopupOneButton>("_PopupOneButton", popup => {
                    popup.headerText.text = CustomLocalization.Instance.GetText("NFTDuel ALERT");
                    popup.text.text = CustomLocalization.Instance.GetText("Please save your name first");
                    popup.buttonText.text = "OK";
                    popup.onClosed = () => {
                        isPlayBtnClicked = false;
                    };
                    popup.button.onClickEvent.AddListener(() => {
                        popup.Close();
                    });
                    popup.closeButton.onClick.AddListener(() => {
                        EditInputField.instance.SetCursorOnPanelClose();
                    });
                    popup.button.onClickEvent.AddListener(() => {
                        EditInputField.instance.SetCursorOnPanelClose();
                    });
                });
                return;
            }

            // With no suitable deck the popup offers the deck builder, reached by simulating a
            // press of deckToggle.
            if (!CheckValidDeck()) {
                EnablePlayButton();
                OpenPopup<PopupOneButton>("_PopupOneButton", popup => {
                    popup.headerText.text = CustomLocalization.Instance.GetText("NOT ENOUGH CARDS");
                    popup.text.text = CustomLocalization.Instance.GetText("You don't have enough Cards in the deck for the match. Please select or build the suitable deck.");
                    popup.button.gameObject.SetActive(false);
                    popup.buildDeckButtonsObj.gameObject.SetActive(true);
                    popup.onClosed = () => {
                        isPlayBtnClicked = false;
                    };
                    popup.buildDeckButton.onClickEvent.AddListener(() => {
                        OnToggleButtonPressed(deckToggle);
                    });
                });
                return;
            }

            // True means at least one deck card is not among the owned cards, so the match is
            // refused.
            if (OnCardDetails()) {
                EnablePlayButton();
                OpenPopup<PopupOneButton>("_PopupOneButton", popup => {
                    popup.headerText.text = CustomLocalization.Instance.GetText("NFTDuel ALERT");
                    popup.text.text = CustomLocalization.Instance.GetText("Got an unlocked card causing chaos in your deck. Time to craft a solid lineup.");
                    popup.buttonText.text = "OK";
                    popup.onClosed = () => {
                        isPlayBtnClicked = false;
                    };
                    popup.closeButton.onClick.AddListener(() => {
                        popup.Close();
                    });
                    popup.button.onClickEvent.AddListener(() => {
                        popup.Close();
                    });
                });
                return;
            }

            // The league lock blocks only League mode; in casual mode the code falls through to
            // the remaining checks.
            if (lockLeagueMode) {
                EnablePlayButton();
                if (OnlineMultiplayerManager.mode == OnlineMultiplayerManager.GameMode.League) {
                    OpenPopup<PopupOneButton>("_PopupOneButton", popup => {
                        popup.headerText.text = CustomLocalization.Instance.GetText("NFTDuel ALERT");
                        popup.text.text = CustomLocalization.Instance.GetText("Coming soon...");
                        popup.buttonText.text = "OK";
                        popup.onClosed = () => {
                            isPlayBtnClicked = false;
                        };
                        popup.closeButton.onClick.AddListener(() => {
                            popup.Close();
                        });

                        popup.button.onClickEvent.AddListener(() => {
                            popup.Close();
                        });
                    });
                    return;
                }
            }

            if (OnlineMultiplayerManager.mode == OnlineMultiplayerManager.GameMode.League) {
                string walletAdd = UserStatics.walletAddress;
                // The server reports whether this wallet is still in a duel; an empty response is
                // treated as failure and stops here.
                var userinDuel = await PlayerRepository.GetUserInDuel(UserRegisterationManager.currentAPI, UserStatics.userToken, walletAdd);
                Debug.Log("====== GetUserInDuel : " + userinDuel);
                GetUserInDuelResponse userinDuelRespo = null;
                if (!string.IsNullOrEmpty(userinDuel)) {
                    userinDuelRespo = JsonUtility.FromJson<GetUserInDuelResponse>(userinDuel);
                } else {
                    EnablePlayButton();

                    OpenPopup<PopupOneButton>("_PopupOneButton", popup => {
                        popup.headerText.text = CustomLocalization.Instance.GetText("NFTDuel ALERT");
                        popup.text.text = CustomLocalization.Instance.GetText("Something went wrong! Please try after some time.");
                        popup.onClosed = () => {
                            isPlayBtnClicked = false;
                        };
                        popup.button.onClickEvent.AddListener(() => {
                            popup.Close();
                        });
                    });
                    return;
                }

                // When a duel is still open, the player is told to wait and the old duel is
                // force-ended as the popup opens.
                if (userinDuelRespo.data.in_duel) {
                    EnablePlayButton();
                    OpenPopup<PopupOneButton>("_PopupOneButton", popup => {
                        popup.headerText.text = CustomLocalization.Instance.GetText("NFTDuel ALERT");
                        popup.text.text = CustomLocalization.Instance.GetText("Your last match was quit unexpectedly. Please wait for few minutes before starting a new duel.");
                        popup.onClosed = () => {
                            isPlayBtnClicked = false;
                        };
                        popup.button.onClickEvent.AddListener(() => {
                            popup.Close();
                        });
                        ForceEndBattle(userinDuelRespo.data.duel_id.ToString(), walletAdd, userinDuelRespo.data.opponent);
                    });
                    return;
                }

                
                Debug.Log("===== Current fuel consumption : " + LeagueManager.Instance.league.getallleagues().
                                                    Find(x => x.name.ToLower() == LeagueManager.Instance.getUserDetails.data.league_data.leagueName.ToLower().ToLower()).fuelConsuption);

                // Compares the displayed fuel with the fuelConsuption of the league whose name
                // matches case-insensitively; for example 40 fuel against a cost of 50 opens the
                // fuel popup.
                if (float.Parse(fuel.text) < LeagueManager.Instance.league.getallleagues().
                                                    Find(x => x.name.ToLower() == LeagueManager.Instance.getUserDetails.data.league_data.leagueName.ToLower().ToLower()).fuelConsuption) {
                    EnablePlayButton();
                    EditInputField.instance.oldName = playerNameInputField.text;
                    OpenPopup<PopupOneButton>("_PopupFuel", popup => {
                        popup.onClosed = () => {
                            isPlayBtnClicked = false;
                        };
                        popup.closeButton.onClick.AddListener(() => {
                            popup.Close();
                        });
                    });
                    return;
                }
                
            }

            // CheckDeckValidation shows its own popup when it fails, so only the buttons are
            // restored here.
            if (!CheckDeckValidation()) {
                EnablePlayButton();
                return;
            }

            // A final connectivity check runs before the server restriction request; offline
            // players get a popup and can retry.
            InternetCheckingManager.Instance._connectionTester.net(internet =>
            {
                if (internet) {
                    StartCoroutine(GetBattleRestrictionStatus());
                } else {
                    EnablePlayButton();
                    OpenPopup<PopupOneButton>("_PopupOneButton", popup =>
                    {
                        popup.headerText.text = CustomLocalization.Instance.GetText("NFTDuel ALERT");
                        popup.text.text = CustomLocalization.Instance.GetText("Link to the net needed. Connect to dive back in.");
                        popup.buttonText.text = "OK";
                        popup.onClosed = () => {
                            isPlayBtnClicked = false;
                        };
                        popup.button.onClickEvent.AddListener(() =>
                        {
                            popup.Close();
                        });
                        popup.closeButton.onClick.AddListener(() => {
                            EditInputField.instance.SetCursorOnPanelClose();
                        });
                        popup.button.onClickEvent.AddListener(() => {
                            EditInputField.instance.SetCursorOnPanelClose();
                        });
                    });
                }
            });

        }
    }

    private bool CheckValidDeck() {
        try {

            bool isValidDeck = true;

            List<Deck> playerDecksTemp = new List<Deck>();

            // Keeps decks for the current mode and league, and in casual mode also the current
            // casual type; with none left, play is refused.
            playerDecksTemp = GameManager.Instance.playerDecks.Where(obj => obj.gameMode == OnlineMultiplayerManager.mode.ToString()).ToList();
            playerDecksTemp = playerDecksTemp.Where(obj => obj.league == LeagueManager.Instance.GetLeague(LeagueManager.Instance.playerLeagueData.currentLeague.name.ToString())).ToList();
            if (OnlineMultiplayerManager.mode == OnlineMultiplayerManager.GameMode.Causual) {
                playerDecksTemp = playerDecksTemp.Where(obj => obj.casualModeType == OnlineMultiplayerManager.casualModeType.ToString()).ToList();
            }

            if (playerDecksTemp.Count == 0) {
                Debug.Log("playerDecksTemp count is zero");
                return false;
            }

            // The remaining checks apply to the default deck rather than the filtered list: it
            // needs at least GetDeckSize cards and one Creature whose resource cost is exactly 1.
            Deck defaultDeck = GameManager.Instance.defaultDeck;

            int deckSize = LeagueManager.Instance.GetDeckSize();
            if (defaultDeck.GetNumCards() < deckSize) {
                return false;
            }

            int numCards = 0;
            bool isManaCardPresent = false;
            foreach (DeckEntry entry in defaultDeck.cards) {
                Card card = GameManager.Instance.config.cards.Find(x => x.id == entry.id);
                if (GameManager.Instance.config.cardTypes.Find(x => x.id == card.cardTypeId).name == "Creature") {
                    Cost cardCost = GameManager.Instance.config.GetCard(card.id).costs.Find(x => x is PayResourceCost);
                    if (cardCost != null && isManaCardPresent == false) {
                        if ((cardCost as PayResourceCost).value == 1) {
                            isManaCardPresent = true;
                        }
                    }
                    numCards = numCards + entry.amount;
                }
            }

            if (!isManaCardPresent) {
                Debug.Log("mana card false");
                return false;
            }

            Debug.Log("isValidDeck=" + isValidDeck);
            return isValidDeck;
        } catch {
            Debug.Log("Error in CheckValidDeck");
            EnablePlayButton();
            return false;
        }
    }

    public List<string> GetOwnCards() {
        var data = new List<string>();
        // Clears libraryCards and returns every UID from all craft card sets in one flat list.
        libraryCards.Clear();
        for (int i = 0; i < UserDataManager.Instance.userCraftCardSets.Count; i++) {
            for (int j = 0; j < UserDataManager.Instance.userCraftCardSets[i].data.Count; j++) {
                data.Add(UserDataManager.Instance.userCraftCardSets[i].data[j].UID);
            }
        }
        return data;
    }

    public bool OnCardDetails() {
        // Trial league decks skip the ownership check.
        if (LeagueManager.Instance.playerLeagueData.currentLeague.name.ToString().Equals("Trial")) {
            return false;
        }
        List<string> allOwnedCardsFromAPI = GetOwnCards();
        // The deck the play gate checked: the stored position among the current mode's, league's
        // and, in casual mode, casual type's decks, or the first of them.
        Deck deck = GameManager.Instance.defaultDeck;

        ownerTempUId.Clear();
        ownerTempUId = new List<string>(allOwnedCardsFromAPI);


        for (int i = 0; i < deck.cards.Count; i++) {
            DeckEntry deckEntry = deck.cards[i];
            // The ownership key is id, "A", attack, "L", life: card 12 with attack 3 and life 5
            // becomes "12A3L5". Removing each match from the copy means two deck entries with the
            // same key need two owned copies; an entry's amount is not counted.
            string cardId_forParsing = deckEntry.id + "A" + deckEntry.attack + "L" + deckEntry.life;
            if (!ownerTempUId.Contains(cardId_forParsing)) {
                return true;
            }
            ownerTempUId.Remove(cardId_forParsing);
        }
        return false;
    }

    public async void ForceEndBattle(string dualid, string userwallet, string oppwallet) {
        // Asks the server to end the given duel for both wallets; only the response is logged.
        var result = await PlayerRepository.FourceEndBattle(UserRegisterationManager.currentAPI, PlayerPrefs.GetString("LoginToken"), dualid, userwallet, oppwallet);
        Debug.Log("endbattleresponce : " + result);
    }

    public IEnumerator GetBattleRestrictionStatus() {
        // Server check that decides whether League play is paused by the season or limited by a
        // battle count.
        UnityWebRequest www = new UnityWebRequest(UserRegisterationManager.currentAPI + "users/v2/get-battle-restriction-status");
        www.SetRequestHeader("Authorization", PlayerPrefs.GetString("LoginToken"));
        www.downloadHandler = new DownloadHandlerBuffer();
        yield return www.SendWebRequest();
        // A failed request re-enables the buttons and clears the guard so play can be pressed
        // again.
        if (www.error != null) {
            EnablePlayButton();
            isPlayBtnClicked = false;
            Debug.Log(www.error);
        } else {
            var settings = new JsonSerializerSettings {
                NullValueHandling = NullValueHandling.Ignore
            };
            GetBattleRestrictionStatus JSONResponse = JsonConvert.DeserializeObject<GetBattleRestrictionStatus>(www.downloadHandler.text, settings);

            print("====seasonBlockTime bool : " + JSONResponse.data.seasonBlockTime);

            // Season block time stops only League play; casual play is not affected.
            if (JSONResponse.data.seasonBlockTime && OnlineMultiplayerManager.mode == OnlineMultiplayerManager.GameMode.League) {
                EnablePlayButton();
                OpenPopup<PopupOneButton>("_PopupOneButton", popup => {
                    popup.headerText.text = CustomLocalization.Instance.GetText("NFTDuel ALERT");
                    popup.text.text = CustomLocalization.Instance.GetText("Gear up, the new season's on the horizon. Ready for the next challenge?");
                    popup.buttonText.text = "OK";
                    popup.onClosed = () => {
                        isPlayBtnClicked = false;
                    };
                    popup.button.onClickEvent.AddListener(() => {
                        popup.Close();
                    });
                    popup.closeButton.onClick.AddListener(() => {
                        popup.Close();
                    });

                });
                yield break;
            }
            print("====status : " + JSONResponse.data.battleStatusRes.isLimitedBattles);
            // With limited battles in League, the daily count decides; otherwise the toss starts
            // here and PlayButtonPressed locks the home screen.
            if (JSONResponse.data.battleStatusRes.isLimitedBattles && OnlineMultiplayerManager.mode == OnlineMultiplayerManager.GameMode.League) {
                StartCoroutine(GetUserBattleCount());
            } else {
                EnablePlayButton();
                EventManager.OnInvokePlayButtonAudio();
                TossSceneObject.SetActive(true);
                PlayButtonPressed = true;
            }
        }
    }

    public IEnumerator GetUserBattleCount() {
        UnityWebRequest www = new UnityWebRequest(UserRegisterationManager.currentAPI + "users/get-all-battles-count");
        www.SetRequestHeader("Authorization", PlayerPrefs.GetString("LoginToken"));
        www.downloadHandler = new DownloadHandlerBuffer();
        yield return www.SendWebRequest();

        if (www.error != null) {
            EnablePlayButton();
            isPlayBtnClicked = false;
            Debug.Log(www.error);
        } else {
            var settings = new JsonSerializerSettings {
                NullValueHandling = NullValueHandling.Ignore
            };
            GetBattleCount JSONResponse = JsonConvert.DeserializeObject<GetBattleCount>(www.downloadHandler.text, settings);
            // A missing count counts as zero battles; the server's max and the time until reset
            // are stored for the countdown.
            if (JSONResponse.data.battleCountResponse != null) {
                BattleCount = JSONResponse.data.battleCountResponse.count;
            } else {
                BattleCount = 0;
            }
            MaxBattleCount = JSONResponse.data.maxBattleCount;
            timeHours = JSONResponse.data.diff.hours;
            timeMinutes = JSONResponse.data.diff.minutes;
            timeSeconds = JSONResponse.data.diff.seconds;
            print("====Max Battle Count : " + MaxBattleCount);
            print("====Battle Count : " + BattleCount);
            // Play starts while the count is below the max: 4 of 5 passes, 5 of 5 opens the limit
            // popup with a live countdown.
            if (BattleCount < MaxBattleCount) {
                EnablePlayButton();
                EventManager.OnInvokePlayButtonAudio();
                TossSceneObject.SetActive(true);
                PlayButtonPressed = true;
            } else {
                EnablePlayButton();
                // Any open popup is closed first so the limit popup appears alone.
                ClosePopup();
                OpenPopup<PopupOneButton>("_PopupOneButtonBattleCount", popup => {
                    popup.headerText.text = "NFTDuel ALERT";
                    popup.text.text = CustomLocalization.Instance.GetText("You have just played your 5 Duels of the day. To continue dueling wait for the next 24 hours.");
                    popup.buttonText.text = "OK";
                    popup.onClosed = () => {
                        isPlayBtnClicked = false;
                    };
                    popup.button.onClickEvent.AddListener(() => {
                        popup.Close();
                    });
                    StartCoroutine(countdown(popup));
                });
            }
        }
    }

    IEnumerator countdown(PopupOneButton popup) {
        int hourSeconds;
        // Non-positive hours and minutes count as zero; seconds are added as they are. For 2
        // hours, 5 minutes and 30 seconds the total is 7200 + 300 + 30 = 7530.
        if (timeHours > 0) {
            hourSeconds = 3600 * timeHours;
        } else {
            hourSeconds = 0;
        }
        int minuteSeconds;
        if (timeMinutes > 0) {
            minuteSeconds = 60 * timeMinutes;
        } else {
            minuteSeconds = 0;
        }
        int seconds = hourSeconds + minuteSeconds + timeSeconds;
        // Shows hours, minutes and seconds once per second down to 1, so 7530 first shows 2, 5,
        // 30; half a second after the last tick the popup closes itself.
        for (int timer = seconds; timer > 0; timer--) {
            var m = TimeSpan.FromSeconds(timer).Minutes;
            var s = TimeSpan.FromSeconds(timer).Seconds;
            var h = TimeSpan.FromSeconds(timer).Hours;
            popup.hours.text = h.ToString();
            popup.minutes.text = m.ToString();
            popup.seconds.text = s.ToString();
            yield return new WaitForSeconds(1);
        }
        yield return new WaitForSeconds(0.5f);
        popup.Close();
    }

    public void HandlePreviouslyCreatedDecks() {
        // Works on the current mode's decks only; the filter result is stored in playerDecks.
        playerDecks = GameManager.Instance.playerDecks.Where(obj => obj.gameMode == OnlineMultiplayerManager.mode.ToString()).ToList();
        foreach (Deck playerDeck in playerDecks) {
            List<DeckEntry> listToRemove = new List<DeckEntry>();
            foreach (DeckEntry entry in playerDeck.cards) {
                int costValue = 0;
                Cost cardCost = GameManager.Instance.config.GetCard(entry.id).costs.Find(x => x is PayResourceCost);
                if (cardCost != null) {
                    costValue = (cardCost as PayResourceCost).value;
                }
                // Entries that cost more than the league's maxManaCard are removed; cards without
                // a resource cost count as cost 0 and stay.
                if (costValue > LeagueManager.Instance.playerLeagueData.currentLeague.maxManaCard) {
                    listToRemove.Add(entry);
                }

                // In the Trial league, cards whose SerieName property contains Genesis are removed
                // as well.
                if (LeagueManager.Instance.playerLeagueData.currentLeague.name.ToString() == "Trial" &&
                    GameManager.Instance.config.GetCard(entry.id).GetStringProperty("SerieName").Contains("Genesis")) {
                    listToRemove.Add(entry);
                }
            }

            foreach (DeckEntry entry in playerDeck.cards) {
                // Cards of type id 2 are removed in every league.
                if (GameManager.Instance.config.GetCard(entry.id).cardTypeId == 2) {
                    listToRemove.Add(entry);
                }
            }

            // Removal happens after the scans so the card lists are not changed while being
            // iterated; an entry listed twice is removed once.
            if (listToRemove.Count > 0) {
                foreach (DeckEntry entry in listToRemove) {
                    playerDeck.cards.Remove(entry);
                }
            }
            // The surplus counts entries, not amounts. With 14 entries and maxDeckCards 10, four
            // random entries are removed; with no surplus the loop does nothing. The result is not
            // written to disk here.
            int surplus = playerDeck.cards.Count - LeagueManager.Instance.playerLeagueData.currentLeague.maxDeckCards;
            for (int i = 0; i < surplus; i++) {
                playerDeck.cards.Remove(playerDeck.cards[UnityEngine.Random.Range(0, playerDeck.cards.Count)]);
            }
        }
    }

    public void SaveDeckWithoutValidation() {
        string filePath = Application.persistentDataPath + "/decks.json";

        FullSerializer.fsData data;
        // Serializes the whole shared deck list and overwrites decks.json with pretty-printed
        // JSON.
        serializer.TrySerialize(GameManager.Instance.playerDecks, out data).AssertSuccessWithoutWarnings();

        StreamWriter streamWriter = new StreamWriter(filePath);

        string decks_JSONData = FullSerializer.fsJsonPrinter.PrettyJson(data);
        streamWriter.WriteLine(decks_JSONData);
        streamWriter.Close();
    }

    public bool Usernamechecker() {
        // Returns false and shows the save-name popup while the name is being edited; otherwise
        // returns true.
        if (EditInputField.instance.editeMode) {
            EditInputField.instance.oldName = playerNameInputField.text;
            OpenPopup<PopupOneButton>("_PopupOneButton", popup => {
                popup.headerText.text = CustomLocalization.Instance.GetText("NFTDuel ALERT");
                popup.text.text = CustomLocalization.Instance.GetText("Please save your name first");
                popup.onClosed = () => { };
                popup.buttonText.text = "OK";
                popup.button.onClickEvent.AddListener(() => {
                    popup.Close();
                });
                popup.closeButton.onClick.AddListener(() => {
                    EditInputField.instance.SetCursorOnPanelClose();
                });
                popup.button.onClickEvent.AddListener(() => {
                    EditInputField.instance.SetCursorOnPanelClose();
                });
            });
            return false;
        }
        else { return true; }
    }

    public IEnumerator updateData(string data) {
        // Sends the deck JSON as a form field named json; errors are only logged.
        WWWForm form = new WWWForm();
        form.AddField("json", data);
        using (UnityWebRequest www = UnityWebRequest.Post(UserRegisterationManager.currentAPI + "users/create-update-deck", form)) {
            www.SetRequestHeader("Authorization", PlayerPrefs.GetString("LoginToken"));

            yield return www.SendWebRequest();

            if (www.isNetworkError || www.isHttpError) {
                Debug.Log(www.error);
            } else {
                string responseJson = www.downloadHandler.text;
            }
        }
    }

    public void Logout() {
        Debug.Log("Logout Button Called");
        // Ends the socket session and destroys the persistent managers before the logout request,
        // so they are gone whether or not the request succeeds.
        if (Singleton<SocketHandler>.Instance) {
            Singleton<SocketHandler>.Instance.AnalyticsEvent(false);
            Singleton<SocketHandler>.Instance.SendDisconnect();
        }
        if (LeagueManager.Instance != null) {
            Destroy(LeagueManager.Instance.gameObject);
        }
        if (OnlineMultiplayerManager.Instance != null) {
            Destroy(OnlineMultiplayerManager.Instance.gameObject);
        }
        if (MetaMaskTcgAPI.Instance != null) {
            Destroy(MetaMaskTcgAPI.Instance.gameObject);
        }
        if (FindObjectOfType<PhotonNetworkManager>() != null) {
            Destroy(FindObjectOfType<PhotonNetworkManager>().gameObject);
        }
        StartCoroutine(LogOutIE());
    }

    IEnumerator LogOutIE() {
        WWWForm form = new WWWForm();
        // The device identifier is sent so the server can drop this device's token.
        form.AddField("deviceToken", SystemInfo.deviceUniqueIdentifier);
        Debug.Log("==> deviceToken : " + SystemInfo.deviceUniqueIdentifier);
        Debug.Log("==> Authorization : " + (string.IsNullOrEmpty(PlayerPrefs.GetString("LoginToken")) ? "missing" : "present"));
        using (UnityWebRequest www = UnityWebRequest.Post(UserRegisterationManager.currentAPI + "users/logout", form)) {
            www.SetRequestHeader("Authorization", PlayerPrefs.GetString("LoginToken"));

            yield return www.SendWebRequest();
            // On failure the logout button becomes interactable again and local data stays
            // untouched.
            if (www.isNetworkError || www.isHttpError) {
                Debug.Log("==> Error : " + www.error + "\n==> ErrorCode : " + www.responseCode);
                _Logout.interactable = true;
            } else {
                Debug.LogError(www.downloadHandler.text);
                // Success deletes the saved decks and the two character files from persistent
                // storage.
                if (File.Exists(Application.persistentDataPath + "/decks.json")) {
                    File.Delete(Application.persistentDataPath + "/decks.json");
                }
                if (File.Exists(Application.persistentDataPath + "/SavingCharacterDataClass.json")) {
                    File.Delete(Application.persistentDataPath + "/SavingCharacterDataClass.json");
                }
                if (File.Exists(Application.persistentDataPath + "/SavingCharacterclothClass.json")) {
                    File.Delete(Application.persistentDataPath + "/SavingCharacterclothClass.json");
                }
                // Sound volumes, the language and any isDynamic value are read before DeleteAll
                // and written back afterward, so only those settings survive logout.
                float bg = Singleton<GameSoundManager>.Instance.SaveBG;
                float gp = Singleton<GameSoundManager>.Instance.SaveGP;
                float sfx = Singleton<GameSoundManager>.Instance.SaveSFX;
                UserDataManager.Instance.alreadyLogin = false;
                PlayerPrefs.SetString("LoginToken", "");
                string language = PlayerPrefs.GetString("NFTDuelGameLanguage");
                if (PlayerPrefs.HasKey("isDynamic")) {
                    int isDynamic = PlayerPrefs.GetInt("isDynamic");
                    PlayerPrefs.DeleteAll();
                    PlayerPrefs.SetInt("isDynamic", isDynamic);
                } else {
                    PlayerPrefs.DeleteAll();
                }
                Singleton<GameSoundManager>.Instance.SaveBG = bg;
                Singleton<GameSoundManager>.Instance.SaveGP = gp;
                Singleton<GameSoundManager>.Instance.SaveSFX = sfx;
                PlayerPrefs.SetString("NFTDuelGameLanguage", language);
                // When logout was started from the quit popup the application quits; otherwise it
                // returns to SplashScene.
                if (quite) {
                    Application.Quit();
                }
                SceneManager.LoadSceneAsync("SplashScene");
            }
        }
    }

    bool CheckDeckValidation() {
        Deck deck = GameManager.Instance.defaultDeck;

        // Minimum and maximum both come from GetDeckSize, so the deck must match it exactly: with
        // a size of 20, decks of 19 or 21 fail.
        int minDeckSize = LeagueManager.Instance.GetDeckSize();
        int maxDeckSize = LeagueManager.Instance.GetDeckSize();

        int numCards = deck.GetNumCards();
        if (numCards < minDeckSize) {

            OpenPopup<PopupOneButton>("_PopupOneButton", popup => {
                popup.headerText.text = CustomLocalization.Instance.GetText("NFTDuel ALERT");
                string dName;
                // Deck names over 10 characters are cut to 10 plus "...", so "MyFavoriteDeck"
                // shows as "MyFavorite...".
                if (deck.name.Length > 10) {
                    dName = deck.name.Substring(0, 10) + "...";
                } else {
                    dName = deck.name;
                }
                popup.text.text = CustomLocalization.Instance.GetText("Your") + " <b>'" + dName + "'</b> " + CustomLocalization.Instance.GetText("deck has less than") + " " + minDeckSize + " " + CustomLocalization.Instance.GetText("cards.");
                popup.buttonText.text = "OK";
                popup.onClosed = () => {
                    isPlayBtnClicked = false;
                };
                popup.button.onClickEvent.AddListener(() => {
                    popup.Close();
                });
            });
            return false;
        } else if (numCards > maxDeckSize) {
            OpenPopup<PopupOneButton>("_PopupOneButton", popup => {
                popup.headerText.text = CustomLocalization.Instance.GetText("NFTDuel ALERT");
                string dName;
                if (deck.name.Length > 10) {
                    dName = deck.name.Substring(0, 10) + "...";
                } else {
                    dName = deck.name;
                }
                popup.text.text = CustomLocalization.Instance.GetText("Your") + " <b>'" + dName + "'</b> " + CustomLocalization.Instance.GetText("deck has less than") + " " + maxDeckSize + " " + CustomLocalization.Instance.GetText("cards.");
                popup.buttonText.text = "OK";
                popup.onClosed = () => {
                    isPlayBtnClicked = false;
                };
                popup.button.onClickEvent.AddListener(() => {
                    popup.Close();
                });
            });
            return false;
        }

        int creatureCards = 0;
        bool isManaCardPresent = false;
        // Creatures are counted by amount, so one entry with amount 3 adds 3, and at least one
        // creature must cost exactly 1.
        foreach (DeckEntry entry in deck.cards) {
            Card card = GameManager.Instance.config.cards.Find(x => x.id == entry.id);
            if (GameManager.Instance.config.cardTypes.Find(x => x.id == card.cardTypeId).name == "Creature") {
                Cost cardCost = GameManager.Instance.config.GetCard(card.id).costs.Find(x => x is PayResourceCost);
                if (cardCost != null && isManaCardPresent == false) {
                    if ((cardCost as PayResourceCost).value == 1) {
                        isManaCardPresent = true;
                    }
                }
                creatureCards = creatureCards + entry.amount;
            }
        }

        // Six creatures are required first; only then is the one-cost creature checked, so a deck
        // with five creatures reports the creature count.
        if (creatureCards >= 6) {
            if (!isManaCardPresent) {
                OpenPopup<PopupOneButton>("_PopupOneButton", popup => {
                    popup.headerText.text = CustomLocalization.Instance.GetText("NFTDuel ALERT");
                    string dName;
                    if (deck.name.Length > 10) {
                        dName = deck.name.Substring(0, 10) + "...";
                    } else {
                        dName = deck.name;
                    }
                    popup.text.text = CustomLocalization.Instance.GetText("Your") + " <b>'" + dName + "'</b>" + CustomLocalization.Instance.GetText("deck need have a creature card with 1 energy cost");
                    popup.buttonText.text = "OK";
                    popup.onClosed = () => {
                        isPlayBtnClicked = false;
                    };
                    popup.button.onClickEvent.AddListener(() => {
                        popup.Close();
                    });
                });
                return false;
            }
        } else {
            OpenPopup<PopupOneButton>("_PopupOneButton", popup => {
                popup.headerText.text = CustomLocalization.Instance.GetText("DECK REQUIREMENT NOT MET");
                string dName;
                if (deck.name.Length > 10) {
                    dName = deck.name.Substring(0, 10) + "...";
                } else {
                    dName = deck.name;
                }
                popup.text.text = CustomLocalization.Instance.GetText("Your") + " <b>'" + dName + "'</b> " + CustomLocalization.Instance.GetText("deck need have at least 6 creatures card");
                popup.buttonText.text = "OK";
                popup.onClosed = () => {
                    isPlayBtnClicked = false;
                };
                popup.button.onClickEvent.AddListener(() => {
                    popup.Close();
                });
            });
            return false;
        }
        return true;
    }

    public void OnGameModeButtonPress() {

        // Arena navigation is turned off at once even when the animation is already running.
        ArenaSectionInputNav.enabled = false;
        if (!isGameModeCoroutineRunning) {
            StartCoroutine(OnGameModeButtonPressedIenum());
        }

    }

    IEnumerator OnGameModeButtonPressedIenum() {
        isGameModeCoroutineRunning = true;
        // After 0.1 seconds the highlight is refreshed, the mode line stretches over 0.3 seconds,
        // then the options appear and scale to full size over 0.2 seconds without waiting.
        yield return new WaitForSeconds(0.1f);
        CheckSelectedGameMode();
        ArenaSectionGameObj.GetComponent<Advanced_InputNavigator>().enabled = false;
        yield return gameModeLine.transform.DOScale(new Vector3(0.53f, 1.5f, 1), 0.3f).WaitForCompletion();
        ArenaSectionInputNav.enabled = false;
        gameModeOptions.SetActive(true);
        gameModeOptions.transform.DOScale(new Vector3(1, 1, 1), 0.2f);
        isGameModeCoroutineRunning = false;
        StopCoroutine(OnGameModeButtonPressedIenum());

    }

    public void CheckSelectedGameMode() {
        // Only League and Causual have highlights; CheckDeck on DeckSection.instance starts on
        // every call, so that instance must exist.
        if (OnlineMultiplayerManager.mode == OnlineMultiplayerManager.GameMode.League) {
            LeagueButton.image.sprite = LeagueSelectionHighlight;
            CasualButton.image.sprite = LeagueSelectionNormal;
        } else if (OnlineMultiplayerManager.mode == OnlineMultiplayerManager.GameMode.Causual) {
            CasualButton.image.sprite = LeagueSelectionHighlight;
            LeagueButton.image.sprite = LeagueSelectionNormal;
        }
        StartCoroutine(DeckSection.instance.CheckDeck());
    }

    IEnumerator OnGameModeSelected() {
        print("CLOSING THE GAMEMODE PANEL -rowan");
        // The reverse of the open animation: the options shrink to zero, the line collapses, then
        // navigation returns to the arena section.
        yield return gameModeOptions.transform.DOScale(new Vector3(0f, 0f, 0f), 0.4f).WaitForCompletion();
        yield return gameModeLine.transform.DOScale(new Vector3(0f, 1, 1), 0.3f).WaitForCompletion();
        GameModeSectionInputNav.reset();
        gameModeOptions.SetActive(false);
        ArenaSectionInputNav.enabled = true;
    }

    public void OnRoomGameModeButtonClick() {
        print("SWITCHED TO ROOM -milo");
        // The room mode is not available; game-mode navigation is paused while the notice is open
        // and restored when it closes.
        GameModeSectionInputNav.enabled = false;
        OpenPopup<PopupOneButton>("_PopupOneButton", popup =>
        {
            popup.headerText.text = CustomLocalization.Instance.GetText("COMING SOON");
            popup.text.text = CustomLocalization.Instance.GetText("COMING SOON...");
            popup.buttonText.text = "OK";
            popup.button.gameObject.SetActive(false);
            popup.onClosed = () => {
                ArenaSectionInputNav.enabled = false;
                GameModeSectionInputNav.enabled = true;
            };
            popup.closeButton.onClick.AddListener(() =>
            {
                popup.Close();
            });
        });
    }

    public void OnCausalGameModeButtonClick() {
        if (PlayButtonPressed)
            return;
        print("SWITCHED TO CASUAL -rowan");
        // The mode is a static on OnlineMultiplayerManager, so the choice persists across scenes.
        OnlineMultiplayerManager.mode = OnlineMultiplayerManager.GameMode.Causual;
        CheckSelectedGameMode();
    }

    public void OnLeagueGameModeButtonClick() {
        if (PlayButtonPressed)
            return;
        // With the league lock on, the mode stays unchanged and a coming-soon notice appears.
        if (!lockLeagueMode) {
            print("SWITCHED TO LEAGUE -rowan");
            OnlineMultiplayerManager.mode = OnlineMultiplayerManager.GameMode.League;
            CheckSelectedGameMode();
        } else {
            OpenPopup<PopupOneButton>("_PopupOneButton", popup => {
                popup.headerText.text = CustomLocalization.Instance.GetText("COMING SOON");
                popup.text.text = CustomLocalization.Instance.GetText("Coming soon...");
                popup.buttonText.text = "OK";
                popup.onClosed = () => {
                    isPlayBtnClicked = false;
                };
                popup.closeButton.onClick.AddListener(() => {
                    popup.Close();
                });
                popup.button.onClickEvent.AddListener(() => {
                    popup.Close();
                });
            });
        }
    }

    public void OnCasualGameModeBackButtonClick() {
        // Shows the home canvas again.
        HomeScreenCanvas.SetActive(true);
    }

    public void OnToggleButtonPressed(Button t) {
        if (PlayButtonPressed)
            return;
        // Dispatches on the pressed button's GameObject name; any name other than the three listed
        // is treated as the deck toggle.
        if (t.name == "SettingToggle") {
            EventManager.OnInvokeSingupButtonClickSoundEvent();
            // The signup click sound plays now and the arena sound 0.2 seconds later through
            // PlayButtonClickAudio.
            Invoke("PlayButtonClickAudio", 0.2f);
            arenaSection.SetActive(false);
            settingSection.SetActive(true);
            settingPlayerNameInputField.text = PlayerPrefs.GetString("player_name");
        } else if (t.name == "ArenaToggle") {
            EventManager.OnInvokeSingupButtonClickSoundEvent();
            Invoke("PlayButtonClickAudio", 0.2f);
            playerNameInputField.text = PlayerPrefs.GetString("player_name");
            settingSection.SetActive(false);
            leaderboardManager.extrasPanel.SetActive(false);
            arenaSection.SetActive(true);
            LeagueManager.Instance.GetUserDetailsAPI_New();
        } else if (t.name == "LeaderboardToggle") {
            EventManager.OnInvokeSingupButtonClickSoundEvent();
            Invoke("PlayButtonClickAudio", 0.2f);
            arenaSection.SetActive(false);
            settingSection.SetActive(false);
            leaderboardManager.GetLeaderboardData();
            leaderboardManager.OnCheckExtrasBtnClick();
        } else if (LeagueManager.Instance.getOwnCardsApiCount >= 9) {
            Debug.Log("---------- IN Button");
            if (homeEditNameObject.editeMode) {
                homeEditNameObject.oldName = playerNameInputField.text;
                OpenPopup<PopupOneButton>("_PopupOneButton", popup => {
                    popup.headerText.text = CustomLocalization.Instance.GetText("NFTDuel ALERT");
                    popup.text.text = CustomLocalization.Instance.GetText("Please save your name first");
                    popup.buttonText.text = "OK";
                    popup.onClosed = () => { };
                    popup.button.onClickEvent.AddListener(() => {
                        popup.Close();
                    });
                    popup.closeButton.onClick.AddListener(() => {
                        homeEditNameObject.SetCursorOnPanelClose();
                    });
                    popup.button.onClickEvent.AddListener(() => {
                        homeEditNameObject.SetCursorOnPanelClose();
                    });
                });
                return;
            }

            if (homeEditNameObject.CheckValidName()) {
                EventManager.OnInvokeSingupButtonClickSoundEvent();
                Invoke("PlayButtonClickAudio", 0.2f);

                GameManager.Instance.IsLeftDeck = true;
                // IsLeftDeck true and SceneIndex 0 are set before _LoaderScene loads;
                // OnDecksButtonPressed uses the same path with IsLeftDeck false.
                PlayerPrefs.SetInt("SceneIndex", 0);
                StartCoroutine(LoadDeckBuilderSceneAsync());
            }
        } else {
            OpenPopup<PopupOneButton>("_PopupOneButton", popup => {
                popup.headerText.text = CustomLocalization.Instance.GetText("NFTDuel ALERT");
                popup.text.text = CustomLocalization.Instance.GetText("Compiling the cyberworld. Hang tight...");
                popup.buttonText.text = "Ok";
                // Closing the wait popup, by its own button as well, stops the polling so the deck
                // builder does not open later.
                popup.onClosed = () => { if (waitCoroutine != null) { StopCoroutine(waitCoroutine); } };
                popup.button.onClickEvent.AddListener(() => {
                    popup.Close();
                });
                waitCoroutine = StartCoroutine(WaitForApiResponse());
            });
        }
    }

    string oldName = "";
    string newName = "";

    public IEnumerator WaitForApiResponse() {
        // Checks every half second and, once the count reaches 9, repeats the deck toggle press,
        // which now passes the counter check.
        while (LeagueManager.Instance.getOwnCardsApiCount < 9) {
            yield return new WaitForSeconds(0.5f);
        }
        OnToggleButtonPressed(deckToggle);
    }

    public void OnOpen_PopUp() {
        OpenPopup<PopupOneButton>("_PopupOneButton", popup => {
            // The Japanese layout is used only when ForceJapanese is true; the other layout gets
            // the link and close handlers.
            if (!ProjectSetting.Singleton.ForceJapanese()) {
                popup.popupForEG.SetActive(true);
                popup.popupForJP.SetActive(false);

                popup.headerText.text = CustomLocalization.Instance.GetText("NFTDuel ALERT");
                popup.text.text = CustomLocalization.Instance.GetText("To play NFTDuel, you must own NFTDuel cards. Connect to                            (https://welranix.net/nft/) to purchase NFTDuel cards. (The number of cards required to build a deck depends on the league you belong to. For example, in the Trial League you will need at least 10 cards.)");
                popup.welranixButtonText.gameObject.SetActive(true);
                popup.welranixButtonText.onClickEvent.AddListener(() => {
                    OnClickURL();
                });
                popup.button.onClickEvent.AddListener(() => {
                    popup.Close();
                });
                popup.closeButton.gameObject.SetActive(false);
                popup.onClosed = () => { };
                popup.ExclamationMark.SetActive(false);
            } else {
                popup.popupForEG.SetActive(false);
                popup.popupForJP.SetActive(true);
                popup.jpPopupButton.onClickEvent.AddListener(() => {
                    OnClickURL();
                });
            }
        });

    }
    
    public void OnClickURL() {
        Application.OpenURL("https://portal.example/nft/");
    }
    IEnumerator LoadDeckBuilderSceneAsync() {
        // Starts the asynchronous load of _LoaderScene.
        AsyncOperation ao = SceneManager.LoadSceneAsync("_LoaderScene");
        yield return new WaitUntil(() => !ao.isDone);
    }
    public void PlayButtonClickAudio() {
        EventManager.OnInvokeArenaSoundEvent();
    }

    public void OnClickSettingBackButton() {
        arenaSection.SetActive(true);
    }

    public void SetToggle(Toggle t) {
        // Every toggle's label and first child image are reset to white, then the chosen toggle
        // gets the highlight colour 157, 255, 0.
        foreach (Toggle toggle in ToggleGroup.GetComponentsInChildren<Toggle>()) {
            toggle.gameObject.GetComponentInChildren<TextMeshProUGUI>().color = Color.white;
            toggle.transform.GetChild(0).GetComponent<Image>().color = Color.white;
        }
        t.GetComponentInChildren<TextMeshProUGUI>().color = new Color32(157, 255, 0, 255);
        t.transform.GetChild(0).GetComponent<Image>().color = new Color32(157, 255, 0, 255);
    }

    public void OnDecksButtonPressed() {
        if (EditInputField.instance.editeMode) {
            EditInputField.instance.oldName = playerNameInputField.text;
            OpenPopup<PopupOneButton>("_PopupOneButton", popup => {
                popup.headerText.text = CustomLocalization.Instance.GetText("NFTDuel ALERT");
                popup.text.text = CustomLocalization.Instance.GetText("Please save your name first");
                popup.buttonText.text = "OK";
                popup.onClosed = () => { };
                popup.button.onClickEvent.AddListener(() => {
                    popup.Close();
                });
                popup.closeButton.onClick.AddListener(() => {
                    EditInputField.instance.SetCursorOnPanelClose();
                });
                popup.button.onClickEvent.AddListener(() => {
                    EditInputField.instance.SetCursorOnPanelClose();
                });
            });
            return;
        }

        // The name must be valid before leaving; the search includes inactive EditInputField
        // objects.
        if (FindObjectOfType<EditInputField>(true).CheckValidName()) {
            GameManager.Instance.IsLeftDeck = false;
            PlayerPrefs.SetInt("SceneIndex", 0);
            SceneManager.LoadSceneAsync("_LoaderScene");
        }
    }

    public void OnQuitButtonPressed() {
        OpenPopup<PopupTwoButtons>("PopupTwoButtons", popup =>
        {
            popup.text.text = CustomLocalization.Instance.GetText("An unexpected error has occurred. Please try again later. Contact support if the error persists.");
            popup.buttonText.text = "Yes";
            popup.button2Text.text = "No";
            popup.onClosed = () => { };
            popup.button.onClickEvent.AddListener(() =>
            {
                // Yes sets the quit flag before Logout, so a successful logout quits the
                // application; if logout fails the application stays open.
                quite = true;
                Logout();
            });
            popup.button2.onClickEvent.AddListener(() =>
            {
                popup.Close();
            });
        });
    }

    public void onClickTierPoint() {
        OpenPopup<PopupOneButton>("_PopupOneButton", popup => {
            popup.text.text = CustomLocalization.Instance.GetText("You didn't own NFT. Buy NFT from TCG.com to use this feature");
            popup.buttonText.text = "OK";
            popup.onClosed = () => { };
            popup.button.onClickEvent.AddListener(() => {
                popup.Close();
            });
        });
    }

    public void DisplayPlayerLeagueData() {
        LeagueManager.Instance.LoadPlayerLeagueData();
    }

    public void UpdateLockCardModuleStatus(Toggle toggle) {
        // Stores 1 when the toggle is on and 0 when it is off.
        if (toggle.isOn) {
            PlayerPrefs.SetInt("ShouldLockCards", 1);
        } else {
            PlayerPrefs.SetInt("ShouldLockCards", 0);
        }
    }
    public int UpdateGamemode {
        get {
            // The getter always returns 0; the setter maps 0, 1 and 2 to the three game types and
            // ignores other values.
            return 0;
        }
        set {
            if (value == 0) {
                OnlineMultiplayerManager.currentType = OnlineMultiplayerManager.GameType.GameType1;
            }
            if (value == 1) {
                OnlineMultiplayerManager.currentType = OnlineMultiplayerManager.GameType.GameType2;
            }
            if (value == 2) {
                OnlineMultiplayerManager.currentType = OnlineMultiplayerManager.GameType.GameType3;
            }
        }
    }

    public void ClickOnVerifyEmail() {

        isResend = false;

        Button verifyBtn = verifyButton.GetComponent<Button>();
        // Verify stays disabled while a send is pending and comes back on every error path through
        // ShowEmailMessage or directly.
        verifyBtn.interactable = false;


        email = emailInputField.text.Trim();
        if (string.IsNullOrEmpty(email)) {
            ShowEmailMessage("Email field should not be empty");
            verifyBtn.interactable = true;
            return;
        }
        if (IsValidEmail(email)) {
            StartCoroutine(VerifyEmailAdress(UserRegisterationManager.currentAPI + "auth/send-otp-for-crypto-email", email));
        } else {
            ShowEmailMessage("Please enter valid email");
            verifyBtn.interactable = true;

        }
    }

    public void ClickOnVerifyOtp() {
        verify_Button_popup.interactable = false;
        SendAgainBtn.GetComponent<Button>().interactable = false;
        string verifyOtp = "";
        // The parts are joined in order and anything shorter than 4 characters is refused, so "1",
        // "2", "3" and an empty field give "123" and fail.
        for (int i = 0; i < otpVerifiEmail.Count; i++) {
            verifyOtp = verifyOtp + otpVerifiEmail[i].text;
        }

        if (verifyOtp == "" || verifyOtp.Length < 4) {
            errorTextPIN.GetComponent<Animator>().SetBool("playAnim", true);
            errorTextPIN.GetComponent<TMP_Text>().text = CustomLocalization.Instance.GetText("Otp field should not be empty".ToUpper());
            StartCoroutine(WaitUntilAnimationFinished(errorTextPIN.GetComponent<Animator>()));
            verify_Button_popup.interactable = true;
            SendAgainBtn.GetComponent<Button>().interactable = true;
            return;
        }

        var data = new UserRegisterationManager.MyClassOfPostingOTP();
        // The OTP is verified against the address stored by the last send.
        var Jsondata = JsonUtility.ToJson(data.GetdataFromClass(email, verifyOtp));
        StartCoroutine(HitOTPAPI(UserRegisterationManager.currentAPI + "auth/otp-verify-for-crypto-email", Jsondata));
    }

    public void ClickOnResendOtp() {
        // Resends to the same stored address; errors then appear under the PIN fields instead of
        // in a popup.
        isResend = true;
        StartCoroutine(VerifyEmailAdress(UserRegisterationManager.currentAPI + "auth/send-otp-for-crypto-email", email));
    }
    IEnumerator VerifyEmailAdress(string url, string email) {
        var data = new UserRegisterationManager.MyClassOfPostingEmail();
        var Jsondata = JsonUtility.ToJson(data.GetEmaildata(email));
        print(Jsondata);
        using (var w = new UnityWebRequest(url, "POST")) {

            byte[] bodyRaw = System.Text.Encoding.UTF8.GetBytes(Jsondata);

            w.uploadHandler = new UploadHandlerRaw(bodyRaw);
            w.downloadHandler = new DownloadHandlerBuffer();
            // The 3-second timeout leaves an empty body, which the next check reports as a
            // connection problem.
            w.timeout = 3;
            w.SetRequestHeader("Content-Type", "application/json");
            w.SetRequestHeader("Authorization", PlayerPrefs.GetString("LoginToken"));
            yield return w.SendWebRequest();
            if (w.downloadHandler.text == null || w.downloadHandler.text == "") {
                if (isResend == true) {
                    errorTextPIN.GetComponent<Animator>().SetBool("playAnim", true);
                    errorTextPIN.GetComponent<TMP_Text>().text = CustomLocalization.Instance.GetText("Connection's glitched. Check your net link, dueler.".ToUpper());
                    StartCoroutine(WaitUntilAnimationFinished(errorTextPIN.GetComponent<Animator>()));
                } else {
                    ShowEmailMessage("Connection's glitched. Check your net link, dueler.");
                }

                yield break;
            }

            var myObjectForNewAPI = new MyClassNewApi();
            if (!w.isHttpError && !w.isNetworkError) {
                myObjectForNewAPI = CheckResponceJsonNewApi(w.downloadHandler.text);
                if (w.error == null) {
                    print(w.downloadHandler.text);
                    // On success the OTP panel opens with empty fields and focus on the first one,
                    // and settings navigation is switched off while it is open.
                    if (myObjectForNewAPI.success == true) {

                        verifyButton.GetComponent<Button>().interactable = true;
                        settingSection.GetComponent<Advanced_InputNavigator>().enabled = false;
                        verify_Button_popup.interactable = true;
                        SendAgainBtn.GetComponent<Button>().interactable = true;
                        timerTextForOtp.gameObject.SetActive(false);

                        emailVerifyOtpPanel.SetActive(true);
                        emailVerifyOtpPanel.GetComponent<Advanced_InputNavigator>().reset();

                        for (int i = 0; i < otpVerifiEmail.Count; i++) {
                            otpVerifiEmail[i].text = "";
                        }
                        otpVerifiEmail[0].Select();
                        otpVerifiEmail[0].ActivateInputField();
                        otpVerifiEmail[0].enabled = true;
                    }
                }
            } else {
                // Network errors show the raw error text; HTTP errors show the server's msg when
                // its success flag is false.
                if (w.isNetworkError) {
                    if (isResend == true) {
                        errorTextPIN.GetComponent<Animator>().SetBool("playAnim", true);
                        errorTextPIN.GetComponent<TMP_Text>().text = CustomLocalization.Instance.GetText(w.error.ToUpper());
                        StartCoroutine(WaitUntilAnimationFinished(errorTextPIN.GetComponent<Animator>()));
                    } else {
                        ShowEmailMessage(w.error);
                    }

                } else if (w.error != null) {
                    myObjectForNewAPI = CheckResponceJsonNewApi(w.downloadHandler.text);
                    if (!myObjectForNewAPI.success) {
                        if (isResend == true) {
                            errorTextPIN.GetComponent<Animator>().SetBool("playAnim", true);
                            errorTextPIN.GetComponent<TMP_Text>().text = CustomLocalization.Instance.GetText(myObjectForNewAPI.msg.ToUpper());
                            StartCoroutine(WaitUntilAnimationFinished(errorTextPIN.GetComponent<Animator>()));
                        } else {
                            ShowEmailMessage(myObjectForNewAPI.msg);
                        }
                    }
                }
            }
        }
    }

    MyClassNewApi myObjectForOPT;
    /// <summary>
    /// Needs an Animator with a playAnim bool and a TMP_Text on the same object, since every error
    /// path sets both.
    /// </summary>
    public TMP_Text errorTextPIN;
    IEnumerator HitOTPAPI(string url, string Jsondata) {
        print(Jsondata);
        using (var w = new UnityWebRequest(url, "POST")) {

            byte[] bodyRaw = System.Text.Encoding.UTF8.GetBytes(Jsondata);

            w.uploadHandler = new UploadHandlerRaw(bodyRaw);
            w.downloadHandler = new DownloadHandlerBuffer();
            w.timeout = 3;
            w.SetRequestHeader("Content-Type", "application/json");
            w.SetRequestHeader("Authorization", PlayerPrefs.GetString("LoginToken"));
            yield return w.SendWebRequest();
            // An empty body, which includes a timeout, is treated as a connection problem and the
            // buttons are re-enabled for a retry.
            if (w.downloadHandler.text == null || w.downloadHandler.text == "") {
                errorTextPIN.GetComponent<Animator>().SetBool("playAnim", true);
                errorTextPIN.GetComponent<TMP_Text>().text = CustomLocalization.Instance.GetText("Connection's glitched. Check your net link, dueler.".ToUpper());
                StartCoroutine(WaitUntilAnimationFinished(errorTextPIN.GetComponent<Animator>()));
                verify_Button_popup.interactable = true;
                SendAgainBtn.GetComponent<Button>().interactable = true;
                yield break;
            }

            myObjectForOPT = new MyClassNewApi();
            myObjectForOPT = CheckResponceJsonNewApi(w.downloadHandler.text);

            if (!w.isHttpError && !w.isNetworkError) {
                // A verified code locks the email field, swaps the verify button for the verified
                // one and closes the panel.
                if (w.error == null && myObjectForOPT.success == true) {
                    emailInputField.GetComponent<TMP_InputField>().enabled = false;
                    verifiedButton.SetActive(true);
                    verifyButton.SetActive(false);
                    CloseOtpPanel();
                }
            } else {

                if (w.isNetworkError) {
                    errorTextPIN.GetComponent<Animator>().SetBool("playAnim", true);
                    errorTextPIN.GetComponent<TMP_Text>().text = CustomLocalization.Instance.GetText("Somting went wrong. please try again".ToUpper());
                    StartCoroutine(WaitUntilAnimationFinished(errorTextPIN.GetComponent<Animator>()));
                    verify_Button_popup.interactable = true;
                    SendAgainBtn.GetComponent<Button>().interactable = true;
                } else if (w.error != null && myObjectForOPT.success == false) {
                    // Server messages are matched by substring: a missing verification check means
                    // a wrong or expired code, and the attempts limit starts the lockout instead
                    // of re-enabling the buttons.
                    if (myObjectForOPT.msg.Contains("VerificationCheck was not found")) {
                        errorTextPIN.GetComponent<Animator>().SetBool("playAnim", true);
                        errorTextPIN.GetComponent<TMP_Text>().text = CustomLocalization.Instance.GetText("Wrong or expired otp. Please generate a new otp and try again.".ToUpper());
                        StartCoroutine(WaitUntilAnimationFinished(errorTextPIN.GetComponent<Animator>()));
                        verify_Button_popup.interactable = true;
                        SendAgainBtn.GetComponent<Button>().interactable = true;
                    } else if (myObjectForOPT.msg.Contains("Max check attempts reached")) {
                        // A running lockout is stopped before a new one starts, so only one
                        // countdown updates the timer text.
                        if (otpLockoutTimer != null) {
                            StopCoroutine(otpLockoutTimer);
                        }
                        otpLockoutTimer = StartCoroutine(CheckForTimerActivation());
                    } else {
                        {
                            errorTextPIN.GetComponent<Animator>().SetBool("playAnim", true);
                            errorTextPIN.GetComponent<TMP_Text>().text = CustomLocalization.Instance.GetText(myObjectForOPT.msg.ToUpper());
                            StartCoroutine(WaitUntilAnimationFinished(errorTextPIN.GetComponent<Animator>()));
                            verify_Button_popup.interactable = true;
                            SendAgainBtn.GetComponent<Button>().interactable = true;
                        }
                    }
                }
            }
        }
    }

    public TMP_Text timerTextForOtp;
    /// <summary>
    /// Handle to the running lockout coroutine, kept so a new lockout can replace it.
    /// </summary>
    Coroutine otpLockoutTimer;
    /// <summary>
    /// Locks the code entry for 600 seconds and shows the time left as m:ss. For example, 599 shows
    /// "9:59" and 60 shows "1:00". The buttons come back through EndOtpLockout.
    /// </summary>
    IEnumerator CheckForTimerActivation() {
        verify_Button_popup.interactable = false;
        SendAgainBtn.GetComponent<Button>().interactable = false;

        // The loop stops at 0, so the last text shown is "0:01" before the short pause and
        // EndOtpLockout.
        int totalseconds = 10 * 60;
        timerTextForOtp.gameObject.SetActive(true);
        while (totalseconds > 0) {
            int minutes = totalseconds / 60;
            int seconds = totalseconds % 60;
            timerTextForOtp.text = CustomLocalization.Instance.GetText("Max check attempts reched, please try after   ".ToUpper()) + $"{minutes:0}:{seconds:00}";
            yield return new WaitForSeconds(1f);
            totalseconds--;
        }
        yield return new WaitForSeconds(0.2f);

        EndOtpLockout();
    }

    void ShowEmailMessage(string msg) {
        Button verifyBtn = verifyButton.GetComponent<Button>();
        // Verify becomes usable again, and both navigators are off while the popup is open;
        // closing it restores only the game-mode navigator.
        verifyBtn.interactable = true;


        GameModeSectionInputNav.enabled = false;
        settingSection.GetComponent<Advanced_InputNavigator>().enabled = false;
        OpenPopup<PopupOneButton>("_PopupOneButton", popup => {
            popup.text.text = CustomLocalization.Instance.GetText(msg + " ");
            popup.onClosed = () => {
                GameModeSectionInputNav.enabled = true;
            };
            popup.button.onClickEvent.AddListener(() => {
                popup.Close();
            });
        });
    }

    void EndOtpLockout() {
        // Hides the lockout timer and restores both OTP buttons.
        timerTextForOtp.gameObject.SetActive(false);
        verify_Button_popup.interactable = true;
        SendAgainBtn.GetComponent<Button>().interactable = true;
    }

    bool IsValidEmail(string email) {
        try {
            return Regex.IsMatch(email,
                    @"^\w+([.-]\w+)*@\w+([.-]\w+)*\.[a-z]{2,}$",
                    RegexOptions.IgnoreCase);
        } catch {
            return false;
        }
    }

    IEnumerator WaitUntilAnimationFinished(Animator MyAnim) {
        // The playAnim flag is cleared after 1.5 seconds so the next error can replay the
        // animation.
        yield return new WaitForSeconds(1.5f);
        MyAnim.SetBool("playAnim", false);

    }

    public void CloseOtpPanel() {
        emailVerifyOtpPanel.SetActive(false);
    }


    public void GetSeasonAPIData() {
        StartCoroutine(CallSeasonAPI());
    }

    IEnumerator CallSeasonAPI() {
        // Requests the latest season without an authorization header; failures are only logged.
        string url = UserRegisterationManager.currentAPI + "season/get-latest-season";
        UnityWebRequest request = UnityWebRequest.Get(url);
        yield return request.SendWebRequest();
        if (request.result != UnityWebRequest.Result.Success) {
            Debug.LogError("SeasonAPI Error: " + request.error);
        } else {
            string jsonResponse = request.downloadHandler.text;
            Debug.Log("Season Response: " + request.downloadHandler.text);
            SeasonData = JsonConvert.DeserializeObject<Root>(jsonResponse);
            // Without season data, zeros are filled in so the display shows "0" and "0/0" instead
            // of failing.
            if (SeasonData.data == null) {
                SeasonData.data = new NewSeasonData();
                SeasonData.data.seasonId = 0;
                SeasonData.data.totalDuration = "0";
                SeasonData.data.currentDayOrHour = 0;
            }
            OnshowSeasonData();
        }
    }

    public Root SeasonData;
    public void OnshowSeasonData() {
        // Takes the first run of digits from totalDuration: "30 days" gives "30", and with
        // currentDayOrHour 12 the text reads "12/30". With no digits the previous count stays.
        string pattern = @"\d+";
        Match match = Regex.Match((SeasonData.data.totalDuration).ToString(), pattern);
        if (match.Success) {
            seasonDurationCount = match.Value;
            print("Count league : " + seasonDurationCount);
        }
        seasonID_text.text = SeasonData.data.seasonId.ToString();
        curentSeasonDayAndDurationValue_text.text = SeasonData.data.currentDayOrHour.ToString() + "/" + seasonDurationCount;
    }

    MyClassNewApi CheckResponceJsonNewApi(string Localdata) {
        // Parses a response body through MyClassNewApi.Load and returns the result.
        var mydata = new MyClassNewApi();
        return mydata.Load(Localdata);
    }

    public void JumpOnURL() {
        if (PlayButtonPressed)
            return;
        // Testnet builds open the test marketplace; other builds open the live one.
        if (ProjectSetting.Singleton.IsTestnet()) {
            Application.OpenURL("https://frontend.marketplace.example/");
        } else {
            Application.OpenURL("https://portal.example/nft");
        }
    }

    public void OnClickFuelButton() {
        // Opens the buy-fuel page, choosing the test or live site by IsTestnet.
        if (ProjectSetting.Singleton.IsTestnet())
        {
            Application.OpenURL("https://temp.portal.example/buyfuel");

        } else
        {
            Application.OpenURL("https://portal.example/buyfuel/");

        }
    }

    public void OnClickXetaButton() {
        // Opens the swap page, choosing the test or live site by IsTestnet.
        if (ProjectSetting.Singleton.IsTestnet())
        {
            Application.OpenURL("https://temp.portal.example/swapfuel");

        }
        else
        {
            Application.OpenURL("https://portal.example/swapfuel/");

        }
    }

    public async void GetDailyUnclaimedRewards() {
        var Response = await PlayerRepository.GetDailyUnclaimedRewards(UserRegisterationManager.currentAPI, PlayerPrefs.GetString("LoginToken"));
        Debug.Log("GetDailyUnclaimedRewards Response : " + Response);
        // A null response hides the badge and sets rewardId to "0". Otherwise the first unclaimed
        // row supplies rewardId, the badge shows the total count and the title depends on the
        // type: 1 is the login bonus, any other value the win bonus.
        if (Response != null) {
            unclamedReward = JsonConvert.DeserializeObject<GetDailyUnclaimedRewardsResponse>(Response);
            if (unclamedReward.data.rows.Count > 0) {
                treasureBoxButton.interactable = true;
                rewardId = unclamedReward.data.rows[0].id.ToString();
                notificationParent.gameObject.SetActive(true);
                notificationText.text = unclamedReward.data.count.ToString();
                if (unclamedReward.data.rows[0].daily_reward_type_id == 1) {
                    tittleText.text = CustomLocalization.Instance.GetText("Daily Login Bonus");
                    boosterCardValuetext.text = "1";
                } else {
                    tittleText.text = CustomLocalization.Instance.GetText("Daily Win Bonus");
                    boosterCardValuetext.text = "1";
                }
            } else {
                Debug.Log("Reward Not Acdtivated");
                notificationParent.gameObject.SetActive(false);
                notificationText.text = "0";
            }
        } else {
            rewardId = "0";
            notificationParent.gameObject.SetActive(false);
            notificationText.text = "0";
        }
    }

    public TMP_Text seasonID_text, curentSeasonDayAndDurationValue_text;
    public string currentDay;
    public string totalDay;
    public string seasonDurationCount;
    /// <summary>
    /// Id of the first unclaimed reward; ClaimReward sends it.
    /// </summary>
    string rewardId;
    public GameObject notificationParent;
    public TMP_Text notificationText, boosterCardValuetext;
    public GameObject treasureBoxPopup;
    public Button treasureBoxButton;
    /// <summary>
    /// Last parsed unclaimed-reward response; ShowTreasureBoxPopUp reads its rows.
    /// </summary>
    GetDailyUnclaimedRewardsResponse unclamedReward;
    public TMP_Text tittleText;

    public void ShowTreasureBoxPopUp() {
        if (PlayButtonPressed) {
            return;
        }
        // With rows left the treasure popup opens with the same title rule as
        // GetDailyUnclaimedRewards; with none a notice says everything is collected.
        if (unclamedReward.data.rows.Count > 0) {
            treasureBoxPopup.SetActive(true);
            if (unclamedReward.data.rows[0].daily_reward_type_id == 1) {
                tittleText.text = CustomLocalization.Instance.GetText("Daily Login Bonus");
                boosterCardValuetext.text = "1";
            } else {
                tittleText.text = CustomLocalization.Instance.GetText("Daily Win Bonus");
                boosterCardValuetext.text = "1";
            }
            // The first sibling of the booster value text is set to upper case and middle
            // alignment each time the popup opens.
            boosterCardValuetext.gameObject.transform.parent.GetChild(0).gameObject.GetComponent<TextMeshProUGUI>().fontStyle = TMPro.FontStyles.UpperCase;
            boosterCardValuetext.gameObject.transform.parent.GetChild(0).gameObject.GetComponent<TextMeshProUGUI>().verticalAlignment = TMPro.VerticalAlignmentOptions.Middle;
        } else {
            OpenPopup<PopupOneButton>("_PopupOneButton", popup => {
                popup.headerText.text = "NFTDUEL ALERT";
                popup.text.text = CustomLocalization.Instance.GetText("You've collected all your rewards for today. Keep playing for more exciting rewards!");
                popup.button.onClickEvent.AddListener(() => {
                    popup.Close();
                });
                popup.button.gameObject.SetActive(true);
            });
        }
    }

    public async void ClaimReward() {
        var result = await PlayerRepository.ClaimReward(UserRegisterationManager.currentAPI, PlayerPrefs.GetString("LoginToken"), rewardId);
        Debug.Log("ClaimReward Response : " + result);
        ClamedRewardResponse clamedRewardResponse = JsonConvert.DeserializeObject<ClamedRewardResponse>(result);
        // After a successful claim the popup hides and the list is refetched, so the next
        // unclaimed reward, if any, becomes current.
        if (clamedRewardResponse.success == true) {
            treasureBoxPopup.gameObject.SetActive(false);
            GetDailyUnclaimedRewards();
        }
    }
}
