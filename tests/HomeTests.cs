/*
 * Covers the core home-screen behaviour: start-up data, refresh, first login, avatars, play gates,
 * game modes, sections, logout, email verification, LeagueManager and popups. Home signs in, posts
 * league details at the requested rating, claims the daily login and loads _Home. It then waits in
 * real time until the card fetches, craft cards and current league are in, and runs one Refresh.
 * Helpers share this path: Until steps Host while real time passes, Send posts with the user's
 * token, Details reads the server's user record, and Opened waits for a popup by text. Each test
 * is a separate fixture and ends by asserting that Host recorded no exceptions.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using Backend;
using CCGKit;
using Newtonsoft.Json.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class HomeTests
{
    /// <summary>Signs in (at `rating`) and loads _Home as the boot does; waits until the player data is shown.</summary>
    static HomeScene Home(BackendFixture backend, bool firstLogin = false, int rating = 0)
    {
        backend.SignIn();
        Environment.SetEnvironmentVariable("CONNECTION_TEST_HOST", UserRegisterationManager.currentAPI);
        // True routes the scene through the avatar and name panels used by
        // FirstLoginSetsAvatarAndName.
        UserStatics.user.new_login = firstLogin;
        var form = new WWWForm();
        // Posts fresh league details: seriesId 1, rating as given and every other field 0. For
        // example, rating 1500 puts the player in Bronze 2, as
        // LeagueManagerResolvesThePlayersLeague checks.
        foreach (string field in new[] { "seriesId", "rating", "battles", "wins", "loose", "draw", "maxStreak", "rewards" })
            form.AddField(field, field == "seriesId" ? 1 : field == "rating" ? rating : 0);
        Send(UnityWebRequest.Post(UserRegisterationManager.currentAPI + "v2/users/update-user-leage-details", form));
        BackendFixture.Await(PlayerRepository.ClaimDailyLoginReward(UserRegisterationManager.currentAPI, UserStatics.userToken));
        Host.SceneBuilders["_Home"] = () => Scenes.Home();
        SceneManager.LoadScene("_Home");
        // Nine card fetches, the craft cards and a resolved current league together mark the data
        // as loaded; the same count of 9 lets the deck button open the deck builder.
        Until(() => HomeScene.instance != null && LeagueManager.Instance.getOwnCardsApiCount >= 9 && UserDataManager.Instance.getCraftCards
                    && LeagueManager.Instance.playerLeagueData.currentLeague != null);
        // One refresh after start-up so each test begins from freshly fetched details.
        Refresh(HomeScene.instance);
        return HomeScene.instance;
    }

    /// <summary>Runs the loop in real time too: LeagueManager shows fresh details after half a real second.</summary>
    internal static void Until(Func<bool> done)
    {
        // Real time is measured because LeagueManager applies fresh details only after half a real
        // second, which simulated steps alone never reach.
        var clock = System.Diagnostics.Stopwatch.StartNew();
        while (!done())
        {
            // Fails the test after 30 real seconds instead of looping forever.
            Assert.True(clock.ElapsedMilliseconds < 30000, "timed out");
            Host.Step();
            // Sleeping a millisecond per step lets real time advance between steps.
            Thread.Sleep(1);
        }
    }

    /// <summary>The refresh button; waits until the details are shown and the cards fetched again.</summary>
    static void Refresh(HomeScene home)
    {
        // Waits for nine more card fetches than have happened so far; from 9 it waits until the
        // count reaches 18, so data from before the refresh cannot satisfy the wait.
        int rounds = LeagueManager.Instance.getOwnCardsApiCount + 9;
        home.OnClickRefreshButton();
        Until(() => LeagueManager.Instance.getOwnCardsApiCount >= rounds && UserDataManager.Instance.getCraftCards);
    }

    static void Send(UnityWebRequest request)
    {
        // The league details endpoint is called with the signed-in user's token in the
        // Authorization header.
        request.SetRequestHeader("Authorization", UserStatics.userToken);
        var sending = request.SendWebRequest();
        // Returns only once the request is done, so the next step sees the server already updated.
        Assert.True(Host.RunUntil(() => sending.isDone, 10));
    }

    /// <summary>
    /// Reads the "data" object from the server's user details for the signed-in wallet.
    /// </summary>
    static JToken Details() => JObject.Parse(BackendFixture.Await(PlayerRepository.GetUserDetailsAPI_New(
        UserRegisterationManager.currentAPI, UserStatics.userToken, UserStatics.walletAddress)))["data"];

    /// <summary>
    /// Compares with == null, which for Unity objects is also true after the popup has been
    /// destroyed.
    /// </summary>
    static T Popup<T>(BaseScene scene) where T : Popup => scene.currentPopup == null ? null : scene.currentPopup.GetComponent<T>();

    /// <summary>
    /// Matches either the body text or the header text, since some popups put their message in the
    /// header.
    /// </summary>
    static void Opened(BaseScene scene, string text) =>
        Assert.True(Host.RunUntil(() => Popup<PopupOneButton>(scene)?.text.text == text || Popup<PopupOneButton>(scene)?.headerText.text == text, 5));

    /// <summary>A Trial deck of the current mode: ten creatures, two of them costing 1.</summary>
    static Deck TrialDeck(DecksLeague league = DecksLeague.Trial) => new Deck
    {
        name = "MY DECK", league = league, gameMode = OnlineMultiplayerManager.mode.ToString(), casualModeType = OnlineMultiplayerManager.casualModeType.ToString(),
        cards = Enumerable.Range(0, 5).Select(id => new DeckEntry { id = id, amount = 2, attack = 2, life = 2 }).ToList()
    };

    // D1: the home start-up shows the server's player data, the season and the reward badge; a
    // client older than the server's release gets the update popup.
    [Fact]
    public void HomeStartUpShowsPlayerDataSeasonAndRewards()
    {
        using var backend = new BackendFixture();
        // A release inserted at the front of the server's list is newer than the client, so the
        // update popup is expected.
        backend.Server.Releases.Insert(0, new BackendServer.Release { name = "1.1" });
        HomeScene home = Home(backend);

        // A new player shows 100 fuel, rating 0, no rank ("--"), Trial league and no sub-level.
        Assert.Equal(("100", "0", "--", "Trial", ""), (home.fuel.text, home.ratingsText.text, home.Rank.text, home.leagueText.text, home.leagueText2.text));
        Assert.Equal(("1000", "Trial"), (home.nextText.text, home.league_Badge.sprite.name));
        Assert.Empty(home.playerDecks);
        Assert.True(Host.RunUntil(() => home.SeasonData != null && home.notificationText.text == "1", 5));
        // Season 1, on its first day of 30.
        Assert.Equal(("1", "1/30"), (home.seasonID_text.text, home.curentSeasonDayAndDurationValue_text.text));
        Assert.True(home.notificationParent.activeSelf);
        Assert.True(Host.RunUntil(() => home.currentPopup != null, 5));
        // Identified by the instantiated prefab's name.
        Assert.Equal("_PopupUpdateNew(Clone)", home.currentPopup.name);
        Assert.Empty(Host.Exceptions);
    }

    // D2: refresh shows what the server holds now; once play is pressed it does nothing.
    [Fact]
    public void RefreshRefetchesDetailsAndMatchingTimes()
    {
        using var backend = new BackendFixture();
        HomeScene home = Home(backend);
        // 1234.9 fuel is shown as "1,234": thousands separator and no rounding up.
        backend.Server.SetFuel(UserStatics.walletAddress, 1234.9);
        backend.Server.LeagueMatchingTime = 45;

        Refresh(home);
        Assert.Equal(("1,234", 45, true), (home.fuel.text, LeagueManager.Instance.leagueAiMatchingTime, home.playButton.interactable));

        backend.Server.SetFuel(UserStatics.walletAddress, 7);
        // With play pressed, refresh must change nothing: fuel stays "1,234", not 7.
        home.PlayButtonPressed = true;
        home.OnClickRefreshButton();
        // 600 real ms is past the half second LeagueManager waits, and RunFor adds a second of
        // steps, so a late update would have landed by now.
        Thread.Sleep(600);
        Host.RunFor(1);
        Assert.Equal("1,234", home.fuel.text);
        Assert.Empty(Host.Exceptions);
    }

    // D3: a first login picks an avatar and a name (an empty name is refused); both reach the server.
    [Fact]
    public void FirstLoginSetsAvatarAndName()
    {
        using var backend = new BackendFixture();
        HomeScene home = Home(backend, firstLogin: true);
        Assert.True(home.AvatarSelectionPanel.activeSelf);
        Assert.False(home.backButton_AvatarScreen.activeSelf);

        CharacterSelection carousel = home.characterSelection;
        // From the first avatar, Previous wraps to the last of eight, so Avatar7 is centred with
        // Avatar6 on the left and Avatar0 on the right.
        carousel.Previous();
        Assert.Equal(("Avatar7", "Avatar6", "Avatar0"), (carousel.centerImage.sprite.name, carousel.left1.sprite.name, carousel.right1.sprite.name));
        carousel.Next();
        carousel.Next();
        // After two Next calls Avatar1 is centred and saved; the extra Next and then Reset return
        // to index 1, the saved avatar.
        home.SetAvatarIndex();
        carousel.Next();
        carousel.Reset();
        Assert.Equal(1, carousel.centerIndex);

        home.firstTimeLoginNameInputField.text = "";
        home.SetPlayerName();
        // An empty name is refused with a popup, which is closed before a valid name is typed.
        Opened(home, "Name should not be empty");
        Popup<PopupOneButton>(home).button.onClickEvent.Invoke();
        home.firstTimeLoginNameInputField.text = "Ann";
        home.SetPlayerName();
        Assert.False(home.setplayerNameScreen.activeSelf);
        Assert.Equal("Ann", home.nameText.text);
        // The server receives the name after a delay, so it is polled.
        Assert.True(Host.RunUntil(() => (string)Details()["userName"] == "Ann", 5));
        Assert.Equal((1, "Avatar1"), ((int)Details()["avatar_index"], (string)Details()["avatar_name"]));

        // A fresh engine and a new sign-in show the server now reports new_login false.
        Engine.Fresh();
        backend.SignIn();
        Assert.False(UserStatics.user.new_login);
    }

    // D3: the avatar pickers follow the avatar list: one image each, snapping to the nearest one.
    [Fact]
    public void AvatarPickersFollowTheAvatarList()
    {
        Engine.Fresh();
        AvatarsListScriptableObject avatars = Scenes.Avatars();
        AvatarsSetUp grid = null;
        ProfileCreationSwipeController swipe = null;
        Host.Load(() =>
        {
            grid = new GameObject("Grid").AddComponent<AvatarsSetUp>();
            // The private fields are set by name because the components do not expose them.
            Scenes.Set(grid, "avatarImagePrefab", Host.Prefab("AvatarImage", root => root.AddComponent<Image>()));
            Scenes.Set(grid, "avatarItemsListObject", avatars);
            swipe = Host.Fill(new GameObject("Swipe").AddComponent<ProfileCreationSwipeController>());
            Scenes.Set(swipe, "AvatarsSelectable", Enumerable.Range(0, 5).Select(i => new GameObject("A" + i).AddComponent<Image>().gameObject).ToList());
            Scenes.Set(swipe, "scrollSpeed", 0.5f);
        });
        // One image per avatar: eight avatars give eight children, in list order.
        Assert.Equal(8, grid.transform.childCount);
        Assert.Equal("Avatar3", grid.transform.GetChild(3).GetComponent<Image>().sprite.name);

        Host.RunFor(0.5f);
        // Five selectable items give snap points 0, 0.25, 0.5, 0.75 and 1; 0.7 is nearest 0.75,
        // which is item 3, as the two checks below show.
        swipe.SetScrollBarPosition(0.7f);
        Host.RunFor(1);
        var bar = (Scrollbar)typeof(ProfileCreationSwipeController).GetField("scrollBar", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(swipe);
        Assert.Equal(0.75f, bar.value, 2);
        Assert.Equal(3, swipe.GetType().GetField("cardInPerspective", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(swipe));

        Host.Load(() => new GameObject("AvatarManager").AddComponent<AvatarManager>().avatarItemsListObject = avatars);
        // Lookup works by avatar name or by the full image value and returns null for an unknown
        // name.
        Assert.Same(avatars.avatarItems[2], AvatarManager.instance.GetAvatarItems("Avatar2"));
        Assert.Same(avatars.avatarItems[4], AvatarManager.instance.GetAvatarItems(avatars.avatarItems[4].avatarImageFull));
        Assert.Null(AvatarManager.instance.GetAvatarItems("Nobody"));
        Assert.Empty(Host.Exceptions);
    }

    // D4: play with no deck for the mode shows "NOT ENOUGH CARDS"; with a valid deck the toss opens.
    [Fact]
    public void PlayChecksTheDeckThenShowsTheToss()
    {
        using var backend = new BackendFixture();
        HomeScene home = Home(backend);
        // Casual mode first, so TrialDeck below takes that mode.
        home.OnCausalGameModeButtonClick();

        home.OnPlayButtonPressed();
        Opened(home, "NOT ENOUGH CARDS");
        Assert.True(Popup<PopupOneButton>(home).buildDeckButtonsObj.activeSelf);
        // Closing the popup clears the play-click flag so play can be pressed again.
        home.ClosePopup();
        Assert.False(home.isPlayBtnClicked);

        // A ten-card deck for the current mode lets play go through to the toss.
        GameManager.Instance.playerDecks.Add(TrialDeck());
        home.OnPlayButtonPressed();
        Assert.True(Host.RunUntil(() => home.TossSceneObject.activeSelf, 5));
        Assert.True(home.PlayButtonPressed);
        Assert.Null(home.currentPopup);
        Assert.Empty(Host.Exceptions);
    }

    // D4: the league gates, for a league deck third of the player's decks: an unowned card, too
    // little fuel and the daily limit each stop play.
    [Fact]
    public void LeaguePlayNeedsOwnedCardsFuelAndDuelsLeft()
    {
        using var backend = new BackendFixture();
        // Rating 1000 places the player in a league that uses the Bronze deck built below.
        HomeScene home = Home(backend, rating: 1000);
        home.OnLeagueGameModeButtonClick();
        Deck deck = TrialDeck(DecksLeague.Bronze);
        // Five more single copies raise the Bronze deck to fifteen cards.
        deck.cards.AddRange(Enumerable.Range(0, 5).Select(id => new DeckEntry { id = id, amount = 1, attack = 2, life = 2 }));
        GameManager.Instance.playerDecks.AddRange(new[] { TrialDeck(), TrialDeck(DecksLeague.Silver), deck, TrialDeck() });
        home.OnLeagueGameModeButtonClick();
        void Play(string popup)
        {
            home.OnPlayButtonPressed();
            Opened(home, popup);
            home.ClosePopup();
        }

        // The gates are checked in order: first the unowned cards, then fuel, then the daily
        // battle count.
        Play("Got an unlocked card causing chaos in your deck. Time to craft a solid lineup.");
        // Each entry's card is given on the server; the repeated ids come from the deck's two sets
        // of entries.
        foreach (DeckEntry entry in deck.cards) backend.Server.GiveCard(UserStatics.walletAddress, 1, entry.id, 2, 2);
        // 0.4 fuel is too little to play, so the fuel popup opens.
        backend.Server.SetFuel(UserStatics.walletAddress, 0.4);
        Refresh(home);
        home.OnPlayButtonPressed();
        Assert.True(Host.RunUntil(() => home.currentPopup?.name == "_PopupFuel(Clone)", 5));
        home.ClosePopup();

        backend.Server.SetFuel(UserStatics.walletAddress, 10);
        // A limit of 0 battles opens the battle-count popup.
        backend.Server.MaxBattleCount = 0;
        Refresh(home);
        home.OnPlayButtonPressed();
        Assert.True(Host.RunUntil(() => home.currentPopup?.name == "_PopupOneButtonBattleCount(Clone)", 5));
        // One more step lets the popup fill its countdown hours and minutes.
        Host.Step();
        Assert.NotEqual("", Popup<PopupOneButton>(home).hours.text + Popup<PopupOneButton>(home).minutes.text);
        home.ClosePopup();

        backend.Server.MaxBattleCount = 5;
        // No refresh follows the raised limit, yet play goes through to the toss.
        home.OnPlayButtonPressed();
        Assert.True(Host.RunUntil(() => home.TossSceneObject.activeSelf, 5));
        Assert.Empty(Host.Exceptions);
    }

    // D4: a player promoted by the refresh button plays the first deck of the new league at once,
    // though the saved deck was the third of the old league's.
    [Fact]
    public void APromotedPlayerPlaysTheNewLeaguesFirstDeck()
    {
        using var backend = new BackendFixture();
        HomeScene home = Home(backend, rating: 1000);
        home.OnLeagueGameModeButtonClick();
        Deck silver = TrialDeck(DecksLeague.Silver);
        // Four copies of each of five cards make twenty cards for the Silver deck.
        silver.cards.ForEach(entry => entry.amount = 4);
        foreach (DeckEntry entry in silver.cards) backend.Server.GiveCard(UserStatics.walletAddress, 1, entry.id, 2, 2);
        GameManager.Instance.playerDecks.AddRange(new[] { TrialDeck(), TrialDeck(DecksLeague.Bronze), TrialDeck(DecksLeague.Bronze), TrialDeck(DecksLeague.Bronze), silver });
        // The saved default is index 2, a Bronze deck.
        PlayerPrefs.SetInt("default_deck", 2);

        backend.Server.SetRating(UserStatics.walletAddress, 2800);
        // The refresh picks up the rating of 2800 and resets the saved default deck to 0, the
        // first deck of the new league.
        Refresh(home);
        Assert.Equal(0, PlayerPrefs.GetInt("default_deck"));
        home.OnPlayButtonPressed();
        // The toss opens at once, with the only Silver deck, without a deck-size or ownership
        // popup.
        Assert.True(Host.RunUntil(() => home.TossSceneObject.activeSelf, 5));
        Assert.Empty(Host.Exceptions);
    }

    // D5: the mode buttons set the mode; league stays locked while lockLeagueMode is set.
    [Fact]
    public void GameModeButtonsSetTheMode()
    {
        using var backend = new BackendFixture();
        HomeScene home = Home(backend);

        home.OnCausalGameModeButtonClick();
        Assert.Equal(OnlineMultiplayerManager.GameMode.Causual, OnlineMultiplayerManager.mode);
        // The selected mode's button gets the shared highlight sprite.
        Assert.Same(home.LeagueSelectionHighlight, home.CasualButton.image.sprite);
        // While lockLeagueMode is set, the league button only shows "Coming soon..." and the mode
        // stays Casual.
        home.lockLeagueMode = true;
        home.OnLeagueGameModeButtonClick();
        Opened(home, "Coming soon...");
        Assert.Equal(OnlineMultiplayerManager.GameMode.Causual, OnlineMultiplayerManager.mode);
        home.ClosePopup();
        home.lockLeagueMode = false;
        home.OnLeagueGameModeButtonClick();
        Assert.Equal(OnlineMultiplayerManager.GameMode.League, OnlineMultiplayerManager.mode);
        Assert.Same(home.LeagueSelectionHighlight, home.LeagueButton.image.sprite);

        home.OnRoomGameModeButtonClick();
        Opened(home, "COMING SOON");
        // Closing the room popup re-enables keyboard navigation on the game mode section.
        Popup<PopupOneButton>(home).closeButton.onClick.Invoke();
        Assert.True(home.GameModeSectionInputNav.enabled);

        // Dropdown index 2 maps to GameType3.
        home.mode.value = 2;
        Assert.Equal(OnlineMultiplayerManager.GameType.GameType3, OnlineMultiplayerManager.currentType);
        home.OnGameModeButtonPress();
        Assert.True(Host.RunUntil(() => home.gameModeOptions.activeSelf, 2));
        // Opening the game mode options turns off arena navigation.
        Assert.False(home.ArenaSectionInputNav.enabled);
        home.HomeScreenCanvas.SetActive(false);
        // The back button brings the home canvas back after it was hidden by hand.
        home.OnCasualGameModeBackButtonClick();
        Assert.True(home.HomeScreenCanvas.activeSelf);
        Assert.Empty(Host.Exceptions);
    }

    // D6: the section toggles switch sections; the deck button waits for the cards, then opens the deck builder.
    [Fact]
    public void SectionTogglesSwitchSectionsAndOpenTheDecks()
    {
        using var backend = new BackendFixture();
        HomeScene home = Home(backend);
        // The stored name and the edit field are set to the same name before the sections are
        // switched.
        PlayerPrefs.SetString("player_name", "Ann");
        home.homeEditNameObject.deckName.text = "Ann";

        home.OnToggleButtonPressed(new GameObject("SettingToggle").AddComponent<Button>());
        Assert.Equal((true, false), (home.settingSection.activeSelf, home.arenaSection.activeSelf));
        Toggle setting = home.ToggleGroup.GetComponentsInChildren<Toggle>()[1];
        home.SetToggle(setting);
        // The selected toggle's label is tinted (157, 255, 0).
        Assert.Equal(new Color32(157, 255, 0, 255), (Color32)setting.GetComponentInChildren<TextMeshProUGUI>().color);
        home.OnClickSettingBackButton();
        home.OnToggleButtonPressed(new GameObject("ArenaToggle").AddComponent<Button>());
        Assert.Equal((false, true), (home.settingSection.activeSelf, home.arenaSection.activeSelf));

        // Below the 9 card fetches needed, the deck button shows a wait popup; raising the count
        // to 9 lets it continue to the loader scene.
        LeagueManager.Instance.getOwnCardsApiCount = 4;
        home.OnToggleButtonPressed(home.deckToggle);
        Opened(home, "Compiling the cyberworld. Hang tight...");
        LeagueManager.Instance.getOwnCardsApiCount = 9;
        Assert.True(Host.RunUntil(() => SceneManager.GetActiveScene().name == "_LoaderScene", 5));
        Assert.True(GameManager.Instance.IsLeftDeck);
        Assert.Empty(Host.Exceptions);
    }

    // D7: Escape opens the quit panel; a logout the server refuses keeps the data; a logout clears
    // it, reports the player offline and returns to the splash; quit closes the app.
    [Fact]
    public void LogoutClearsLocalDataAndReturnsToTheSplash()
    {
        using var backend = new BackendFixture();
        HomeScene home = Home(backend);
        // One step with Escape held is enough for the key to be seen; it is released afterwards.
        Input.Press(KeyCode.Escape);
        Host.Step();
        Input.Release(KeyCode.Escape);
        Assert.True(home.quitpannel.activeSelf);
        home.OnQuitButtonPressed();
        // The second button closes the quit question without quitting; quit is tested at the end.
        Popup<PopupTwoButtons>(home).button2.onClickEvent.Invoke();
        Assert.Null(home.currentPopup);

        string token = PlayerPrefs.GetString("LoginToken"), decks = Application.persistentDataPath + "/decks.json";
        // A stale token makes the server refuse the logout: the button comes back and decks.json
        // stays.
        PlayerPrefs.SetString("LoginToken", "stale");
        home._Logout.interactable = false;
        home.Logout();
        Assert.True(Host.RunUntil(() => home._Logout.interactable, 5));
        Assert.True(File.Exists(decks));

        PlayerPrefs.SetString("LoginToken", token);
        // The language setting must survive a successful logout, while the token is cleared.
        PlayerPrefs.SetString("NFTDuelGameLanguage", "ja");
        home.Logout();
        Assert.True(Host.RunUntil(() => SceneManager.GetActiveScene().name == "SplashScene", 5));
        Assert.False(File.Exists(decks));
        Assert.Equal(("", "ja"), (PlayerPrefs.GetString("LoginToken"), PlayerPrefs.GetString("NFTDuelGameLanguage")));
        // Exactly one analytics record: the wallet reported offline.
        Assert.Equal(new[] { new System.Collections.Generic.KeyValuePair<string, bool>(UserStatics.walletAddress, false) }, backend.Server.Analytics);
        // The old token no longer gets league data, so the server session has ended too.
        Assert.Null(BackendFixture.Await(PlayerRepository.GetLeaguedata(UserRegisterationManager.currentAPI, token)));
        home.quit();
        Assert.True(Host.QuitRequested);
        Assert.Empty(Host.Exceptions);
    }

    static void TypeOtp(HomeScene home, string code)
    {
        // One character per field; a shorter code leaves the remaining fields empty, so "12" fills
        // only the first two.
        for (int i = 0; i < home.otpVerifiEmail.Count; i++) home.otpVerifiEmail[i].text = i < code.Length ? code[i].ToString() : "";
        home.ClickOnVerifyOtp();
    }

    // D8: a bad address is refused; the code mailed to a good one verifies it after a wrong try.
    [Fact]
    public void EmailIsVerifiedWithTheMailedCode()
    {
        using var backend = new BackendFixture();
        HomeScene home = Home(backend);
        home.emailInputField.text = "ann@mail";
        home.ClickOnVerifyEmail();
        // "ann@mail" lacks a dot after the @ and is refused.
        Opened(home, "Please enter valid email ");
        home.ClosePopup();

        home.emailInputField.text = " ann@mail.com ";
        home.ClickOnVerifyEmail();
        Assert.True(Host.RunUntil(() => home.emailVerifyOtpPanel.activeSelf, 5));
        string code = backend.Server.Mails.Single().Value;
        // The wrong code is whichever of 1111 and 2222 differs from the mailed one.
        TypeOtp(home, code == "1111" ? "2222" : "1111");
        Assert.True(Host.RunUntil(() => home.errorTextPIN.text == "INVALID OTP", 5));
        TypeOtp(home, code);
        Assert.True(Host.RunUntil(() => home.verifiedButton.activeSelf, 5));
        Assert.False(home.emailVerifyOtpPanel.activeSelf);
        Assert.Equal("ann@mail.com", (string)Details()["email"]);
        Assert.Empty(Host.Exceptions);
    }

    // D8: a short code is refused before any request; five wrong codes lock the entry for ten minutes;
    // a resent code starts over.
    [Fact]
    public void OtpEntryLocksAfterFiveWrongCodes()
    {
        using var backend = new BackendFixture();
        HomeScene home = Home(backend);
        home.emailInputField.text = "ann@mail.com";
        home.ClickOnVerifyEmail();
        Assert.True(Host.RunUntil(() => home.emailVerifyOtpPanel.activeSelf, 5));
        TypeOtp(home, "12");
        // A code too short to fill the fields is refused before any request is sent.
        Assert.Equal("OTP FIELD SHOULD NOT BE EMPTY", home.errorTextPIN.text);

        string wrong = backend.Server.Mails[0].Value == "1111" ? "2222" : "1111";
        for (int i = 0; i < 5; i++)
        {
            TypeOtp(home, wrong);
            // Each try waits until verify can be pressed again or, after the fifth, the lock timer
            // appears.
            Assert.True(Host.RunUntil(() => home.verify_Button_popup.interactable || home.timerTextForOtp.gameObject.activeSelf, 5));
        }
        Assert.Equal("MAX CHECK ATTEMPTS RECHED, PLEASE TRY AFTER   10:00", home.timerTextForOtp.text);
        Assert.False(home.verify_Button_popup.interactable);
        // Still locked after 590 s and unlocked within 30 s more, so the lock lasts about ten
        // minutes.
        Host.RunFor(590);
        Assert.False(home.verify_Button_popup.interactable);
        Assert.True(Host.RunUntil(() => home.verify_Button_popup.interactable, 30));
        Assert.False(home.timerTextForOtp.gameObject.activeSelf);

        home.ClickOnResendOtp();
        // The resend produces a second mail, whose code verifies at once.
        Assert.True(Host.RunUntil(() => backend.Server.Mails.Count == 2, 5));
        TypeOtp(home, backend.Server.Mails[1].Value);
        Assert.True(Host.RunUntil(() => home.verifiedButton.activeSelf, 5));
        Assert.Empty(Host.Exceptions);
    }

    // D13: LeagueManager loads leagues, season, daily claim and matching times, and resolves the
    // player's league, deck size and badge; an unknown league name falls back to Trial.
    [Fact]
    public void LeagueManagerResolvesThePlayersLeague()
    {
        using var backend = new BackendFixture();
        HomeScene home = Home(backend, rating: 1500);
        LeagueManager leagues = LeagueManager.Instance;

        // Sixteen leagues, season 1, 30 for AI matching and 16 for casual matching.
        Assert.Equal((16, 1, 30, 16), (leagues.league.data.Length, leagues.seasonIdResult, leagues.leagueAiMatchingTime, leagues.casualMatchingTime));
        Assert.Equal(UserStatics.walletAddress, leagues.userDetails.data.walletAddress);
        // Rating 1500 resolves to Bronze 2 with a 15-card deck size.
        Assert.Equal((GameLeaguesNames.Bronze2, 15, 1500), (leagues.playerLeagueData.currentLeague.name, leagues.GetDeckSize(), leagues.PlayerRate));
        Assert.Equal(("Bronze", "2", "Bronze", "500"), (home.leagueText.text, home.leagueText2.text, home.badgeImage.sprite.name, home.nextText.text));
        leagues.onChainUserdata.points = 1500;
        // At 1500 points, 500 remain to leave Bronze 2, the same figure shown as nextText.
        Assert.Equal("500", leagues.GetNextLeagueRemainingPoints("Bronze 2"));
        Assert.Equal("Gold", leagues.GetLeagueBadge("Gold 3").name);
        Assert.Equal(DecksLeague.Pink, leagues.GetLeague("Pink 1"));

        // An unknown league name falls back to Trial, and its badge lookup gives null.
        Assert.Equal(DecksLeague.Trial, leagues.GetLeague("Unknown"));
        Assert.Null(leagues.GetLeagueBadge("Unknown"));
        Assert.Empty(Host.Exceptions);
    }

    // D16: popups open from their prefab on the scene's canvas, on top, and tell the scene when they close.
    [Fact]
    public void PopupsOpenOnTopAndCloseThroughTheirScene()
    {
        Engine.Fresh();
        // Registers the popup prefabs before the scene opens any.
        Scenes.Popups();
        BaseScene scene = null;
        Host.Load(() => scene = Host.Fill(new GameObject("Scene").AddComponent<BaseScene>()));
        int closed = 0;
        PopupLoading loading = null;
        scene.OpenPopup<PopupLoading>("PopupLoading", popup => (loading = popup).text.text = "Loading");
        PopupTwoButtons question = null;
        scene.OpenPopup<PopupTwoButtons>("PopupTwoButtons", popup => (question = popup).onClosed = () => closed++);
        Assert.Same(question.gameObject, scene.currentPopup);
        // Opened second, the question sits at sibling index 1, above the loading popup at 0.
        Assert.Equal(1, question.transform.GetSiblingIndex());

        scene.ClosePopup();
        // Unity destroys objects at the end of the frame, so a step is needed before the closed
        // popup compares equal to null.
        Host.Step();
        Assert.Equal((1, true, true), (closed, question == null, scene.currentPopup == null));

        // Close(false) leaves the loading popup in place; Close(true) removes it.
        loading.Close(false);
        Host.Step();
        Assert.True(loading != null);
        loading.Close(true);
        // A popup that closes itself inside its setup callback still leaves currentPopup null.
        scene.OpenPopup<PopupLogin>("PopupLogin", popup => popup.Close());
        Host.Step();
        Assert.True(loading == null && scene.currentPopup == null);
        Assert.Empty(Host.Exceptions);
    }

    // D4: a deck of the wrong size stops play with its popup; once the popup is closed the play
    // buttons can be pressed again.
    [Fact]
    public void PlayButtonsComeBackAfterTheDeckSizePopup()
    {
        using var backend = new BackendFixture();
        HomeScene home = Home(backend);
        home.OnCausalGameModeButtonClick();
        Deck deck = TrialDeck();
        // Five entries of three copies give 15 cards instead of the 10 a Trial deck has, which
        // stops play.
        deck.cards.ForEach(entry => entry.amount = 3);
        GameManager.Instance.playerDecks.Add(deck);

        home.OnPlayButtonPressed();
        Opened(home, "Your <b>'MY DECK'</b> deck has less than 10 cards.");
        home.ClosePopup();
        Host.Step();
        // After the popup closes and a step passes, play can be pressed again.
        Assert.True(home.playButton.interactable);
        Assert.False(home.isPlayBtnClicked);
        Assert.Empty(Host.Exceptions);
    }

    // D8: addresses with a subdomain or a longer top-level part are taken, and a long address
    // missing its top-level part is refused at once.
    [Fact]
    public void EmailCheckTakesSubdomainsAndIsQuick()
    {
        using var backend = new BackendFixture();
        HomeScene home = Home(backend);
        home.emailInputField.text = "ann@thebrownfamilysmailboxathome";
        // The refusal of a long address without a top-level part must come within a second,
        // measured around the call itself.
        var clock = System.Diagnostics.Stopwatch.StartNew();
        home.ClickOnVerifyEmail();
        Assert.True(clock.ElapsedMilliseconds < 1000, clock.ElapsedMilliseconds + " ms");
        Opened(home, "Please enter valid email ");
        home.ClosePopup();

        foreach (string email in new[] { "ann@mail.example.com", "ann@mail.info" })
        {
            home.emailInputField.text = email;
            home.ClickOnVerifyEmail();
            // Each accepted address gets a mail keyed by that exact address.
            Assert.True(Host.RunUntil(() => backend.Server.Mails.Any(mail => mail.Key == email), 5), email);
        }
        Assert.Empty(Host.Exceptions);
    }
}
