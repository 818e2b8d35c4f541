/*
 * Drives the less central home-screen flows end to end against a local BackendFixture: the daily
 * reward box and chest, link buttons, settings, the leaderboard tabs, name editing and loading
 * tips. Each test that needs the scene calls Home, which signs in, claims the daily login and
 * loads _Home through the Host scene builder. The test then calls HomeScene, LeaderboardManager or
 * a freshly made component directly and checks texts, active states, PlayerPrefs, Host.OpenedURLs
 * and what the server now returns. Waits go through Host.RunUntil, which is bounded, or
 * Host.RunFor. Each test ends by asserting that Host recorded no exceptions.
 */
using System;
using System.Linq;
using System.Reflection;
using Backend;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class HomeExtrasTests
{
    /// <summary>Signs in, loads _Home as the boot does and waits until the player data is shown.</summary>
    static HomeScene Home(BackendFixture backend)
    {
        backend.SignIn();
        // Set before the scene loads so that code reading this variable during _Home start-up gets
        // the fixture's API base.
        Environment.SetEnvironmentVariable("CONNECTION_TEST_HOST", UserRegisterationManager.currentAPI);
        // With new_login false the first-login avatar and name panels are not expected;
        // HomeTests.Home passes true to test that path.
        UserStatics.user.new_login = false;
        // Awaited synchronously, so this request is complete before _Home starts; the tests then
        // expect the unclaimed-reward badge to read 1.
        BackendFixture.Await(PlayerRepository.ClaimDailyLoginReward(UserRegisterationManager.currentAPI, UserStatics.userToken));
        // LoadScene("_Home") resolves through this builder, so the scene is built by Scenes.Home()
        // rather than from a scene asset.
        Host.SceneBuilders["_Home"] = () => Scenes.Home();
        SceneManager.LoadScene("_Home");
        // Uses the real-time wait from HomeTests (30 s limit); a non-empty fuel text marks the
        // player data as shown.
        HomeTests.Until(() => HomeScene.instance != null && HomeScene.instance.fuel.text != "");
        return HomeScene.instance;
    }

    /// <summary>
    /// Host.Fill is applied to the new component because the tests read its object fields (texts,
    /// panels, animator) straight after creation without assigning them.
    /// </summary>
    static T Make<T>(string name) where T : Component => Host.Fill(new GameObject(name).AddComponent<T>());

    /// <summary>
    /// GetComponentsInChildren with no argument includes the object itself and skips inactive
    /// children, so hidden rows are not counted.
    /// </summary>
    static T[] Rows<T>(GameObject content) => content.GetComponentsInChildren<T>();

    /// <summary>
    /// Yields null when no popup is open or the open one has no PopupOneButton.
    /// </summary>
    static PopupOneButton Popup(BaseScene scene) => scene.currentPopup?.GetComponent<PopupOneButton>();

    // D9: the unclaimed login bonus lights the badge; the box shows it, the claim empties the list (a
    // second tap on Claim, for the id now gone, is refused), and a further tap on the box says all is
    // collected. The chest shows the fuel won and the fuel held.
    [Fact]
    public void DailyRewardIsShownClaimedAndTheChestOpens()
    {
        using var backend = new BackendFixture();
        HomeScene home = Home(backend);
        // The booster value text is moved under a new parent that also holds a separate
        // TextMeshProUGUI label before the box is opened.
        var booster = new GameObject("Booster").transform;
        Make<TextMeshProUGUI>("BoosterLabel").transform.SetParent(booster);
        home.boosterCardValuetext.transform.SetParent(booster);
        // The badge count arrives after start-up, so it is polled rather than read at once.
        Assert.True(Host.RunUntil(() => home.notificationText.text == "1", 5));
        Assert.True(home.notificationParent.activeSelf);

        home.treasureBoxButton.onClick.Invoke();
        Assert.True(home.treasureBoxPopup.activeSelf);
        Assert.Equal(("Daily Login Bonus", "1"), (home.tittleText.text, home.boosterCardValuetext.text));
        home.ClaimReward();
        // A second claim for the id already claimed; the test only requires that the list still
        // ends empty and nothing throws.
        home.ClaimReward();
        // The badge parent hides once no unclaimed reward remains.
        Assert.True(Host.RunUntil(() => !home.notificationParent.activeSelf, 5));
        // Half a second lets the box popup finish closing before its state is checked.
        Host.RunFor(0.5f);
        Assert.False(home.treasureBoxPopup.activeSelf);
        home.treasureBoxButton.onClick.Invoke();
        // With nothing left to claim, the box button opens a one-button message instead of the
        // box.
        Assert.Equal("You've collected all your rewards for today. Keep playing for more exciting rewards!", Popup(home).text.text);

        var chest = Make<TreasureChestButton>("Chest");
        // With fuelDiffernce 5 the won text reads "You got 5 FUEL! " (trailing space kept), and
        // the held amount shows 100, the starting fuel the fixture gives.
        chest.fuelDiffernce = 5;
        chest.OpenChest();
        // The tuple is hand, opened chest, closed chest: only the opened chest stays visible.
        Assert.Equal((false, true, false), (chest.playerCardHand.activeSelf, chest.treasureChestOpened.activeSelf, chest.treasureChestClosed.activeSelf));
        Assert.Equal(("You got 5 FUEL! ", "100"), (chest.changeInFuelText.text, chest.openFuelAmountText.text));
        var controls = Make<TreasureChestControls>("ChestControls");
        controls.PlayChestOpenAnimation();
        // The animator's playing state is checked by name to show the opening animation was
        // started.
        Assert.Equal("TreasureChestOpening", controls.treasureChestAnimator.playing);
        Assert.Empty(Host.Exceptions);
    }

    // D10: the link buttons open their pages, help in the player's language; while play is pressed
    // help and the marketplace open nothing, and only a left click opens an NFT banner's page.
    [Fact]
    public void LinkButtonsOpenTheirPages()
    {
        using var backend = new BackendFixture();
        HomeScene home = Home(backend);
        // The expected list at the end is in call order: help in English, then help in Japanese
        // once currentLanguage is "ja", then the NFT page, fuel purchase, fuel swap and NFT list
        // pages.
        home.OnClickHelpButton();
        CustomLocalization.Instance.currentLanguage = "ja";
        home.OnClickHelpButton();
        CustomLocalization.Instance.currentLanguage = "en";
        home.JumpOnURL();
        home.OnClickFuelButton();
        home.OnClickXetaButton();
        home.OnClickURL();
        // No NFT is owned, so this shows a popup and adds no URL.
        home.onClickTierPoint();
        Assert.Equal("You didn't own NFT. Buy NFT from TCG.com to use this feature", Popup(home).text.text);

        var links = Make<openNFTURL>("ASTROBOY");
        // A right click adds nothing; only the following left click adds the marketplace
        // collection page.
        links.OnPointerClick(new PointerEventData(null) { button = PointerEventData.InputButton.Right });
        links.OnPointerClick(new PointerEventData(null) { button = PointerEventData.InputButton.Left });
        // These three calls add two entries between them: the Windows update page and the shop's
        // fuel page.
        links.BuildUpadateLink();
        links.WindowsBuildUpadateLink();
        links.BuyFuel();
        // With play pressed, these last help and jump calls add nothing, which is why the list
        // ends with the shop's fuel page.
        home.PlayButtonPressed = true;
        home.OnClickHelpButton();
        home.JumpOnURL();

        Assert.Equal(new[]
        {
            "https://portal.example/blog/manual/nftduel/nftduel-user-manual/", "https://portal.example/blog/ja/manual/nftduel/nftduel-user-manual/",
            "https://portal.example/nft", "https://portal.example/buyfuel/", "https://portal.example/swapfuel/", "https://portal.example/nft/",
            "https://marketplace.example/collection/BSC/0x47f2d74B5180eA8c1566d1573D7B3F2b7EB1A170", "https://updates.example/win", "https://shop.example/buyfuel"
        }, Host.OpenedURLs);
        Assert.Empty(Host.Exceptions);
    }

    // D11: the settings store the name typed there and the lock-cards choice, set AI play, open and
    // close the shop; the panel switch shows its panel, a second tap hides it, re-enabling resets it.
    [Fact]
    public void SettingsAreStored()
    {
        using var backend = new BackendFixture();
        HomeScene home = Home(backend);
        // The name field is private, so it is read by reflection to type into it.
        var nameField = (TMP_InputField)typeof(HomeScene).GetField("settingPlayerNameInputField", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(home);
        nameField.text = "Ann";
        home.OnSetPlayerNamefromSettingPanel();
        Assert.Equal("Ann", PlayerPrefs.GetString("player_name"));
        home.lockCardToggle.isOn = false;
        home.UpdateLockCardModuleStatus(home.lockCardToggle);
        // The -1 default makes the check tell a stored 0 apart from a missing key.
        Assert.Equal(0, PlayerPrefs.GetInt("ShouldLockCards", -1));
        home.setAI(true);
        Assert.True(PhotonNetworkManager.Instance.AI);
        home.OpenShopScreen();
        Assert.True(home.shopScreen.activeSelf);
        home.CloseShopScreen();
        Assert.False(home.shopScreen.activeSelf);

        SettingsPanelView panel = null;
        Sprite off = new Sprite { name = "Off" }, on = new Sprite { name = "On" };
        // The Image and the two sprites are attached inside Host.Load, so they are in place when
        // the first state is checked.
        Host.Load(() =>
        {
            panel = Make<SettingsPanelView>("Switch");
            panel.onOffSwitch.AddComponent<Image>();
            panel.switchSprite = new[] { off, on };
        });
        Image image = panel.onOffSwitch.GetComponent<Image>();
        // Starts hidden with switchSprite[0]; each PanelOnOff flips both the panel and the sprite
        // index.
        Assert.Equal((false, off), (panel.Panel.activeSelf, image.sprite));
        panel.PanelOnOff();
        Assert.Equal((true, on), (panel.Panel.activeSelf, image.sprite));
        panel.PanelOnOff();
        Assert.Equal((false, off), (panel.Panel.activeSelf, image.sprite));
        // Turned on, then the object is disabled and re-enabled: the panel and sprite go back to
        // off while On stays true, as the last assertion expects.
        panel.PanelOnOff();
        panel.gameObject.SetActive(false);
        panel.gameObject.SetActive(true);
        Assert.Equal((false, off, true), (panel.Panel.activeSelf, image.sprite, panel.On));
        Assert.Empty(Host.Exceptions);
    }

    // D12: the global board loads page by page as the list is scrolled to its end (no request past
    // the last page), and from page 1 again after back; the league (the last of two quick taps, with the player's rank),
    // series, battle log and top battle tabs show the server's lists.
    [Fact]
    public void LeaderboardTabsShowTheServersRanksAndBattles()
    {
        using var backend = new BackendFixture();
        // Bea at 1600 and Cid at 300 rank above the signed-in player, who has no name and rating
        // 0, giving three players in all.
        string bea = backend.Server.AddPlayer("Bea", 1600), cid = backend.Server.AddPlayer("Cid", 300);
        HomeScene home = Home(backend);
        backend.Server.RecordBattle(UserStatics.walletAddress, bea, "lose");
        backend.Server.RecordBattle(cid, UserStatics.walletAddress, "lose");
        LeaderboardManager board = home.leaderboardManager;
        board.leadrboardPlayer = Host.Prefab("LeagueRow", root => Host.Fill(root.AddComponent<LeaderboardPlayerDetails>()));
        board.battleLogPrefab = Host.Prefab("BattleRow", root => Host.Fill(root.AddComponent<BattleLogBattleDetails>()));
        board.playerInfo = Make<TextSetPlayer>("PlayerInfo");
        board.leagueButtons = Enumerable.Range(0, 6).Select(i => Make<Button>("League" + i)).ToList();
        board.topBattleLeagueButtons = Enumerable.Range(0, 6).Select(i => Make<Button>("Top" + i)).ToList();
        // With a page size of 2 the three players fill page 1 with two rows, and the third row
        // needs a second page.
        board.pageSize = 2;

        home.OnToggleButtonPressed(new GameObject("LeaderboardToggle").AddComponent<Button>());
        // The leaderboard toggle opens the board and its first page.
        Assert.True(Host.RunUntil(() => board.contentParent.childCount == 2, 5));
        Assert.True(board.extrasPanel.activeSelf);
        for (int i = 0; i < 2; i++)
        {
            // A normalized position of 0.1 is near the bottom of the list, which the begin/end
            // scroll pair treats as reaching its end; the second pass finds no further page.
            board.scrollRect.verticalNormalizedPosition = 0.1f;
            board.OnBeginScroller();
            board.OnEndScroller();
            Host.RunFor(0.5f);
        }
        var global = Rows<LeaderboardTextHolder>(board.contentParent.gameObject);
        // The number text is read only when numberUI is active, so a row without it ends in an
        // empty field; only Bea's row shows one.
        Assert.Equal(new[] { "Bea 1 1600 2", "Cid 2 300 ", "No Name 3 0 " },
            global.Select(r => $"{r.nameText.text} {r.rankText.text} {r.lpText.text} {(r.numberUI.activeSelf ? r.numberText.text : "")}"));
        // The player's own line: no rank ("--"), Trial league, 0 points and 1000 to the next
        // league.
        Assert.Equal(("--", "Trial", "0", "1000"), (board.rankText.text, board.leagueText.text, board.lpText.text, board.toNextText.text));
        board.OnClickBackButton();
        // After back the board reloads from page 1, so two rows again, not three.
        board.GetLeaderboardData();
        Assert.True(Host.RunUntil(() => board.contentParent.childCount == 2, 5));

        board.OnClickLeagueWiseLeaderboard(1);
        // Two quick taps; only the reply for league 2 may fill the list, with Bea as its single
        // row.
        board.OnClickLeagueWiseLeaderboard(2);
        Assert.True(Host.RunUntil(() => Rows<LeaderboardPlayerDetails>(board.leagueWiseLeaderBoardContent).Length == 1, 5));
        // Half a second gives any late reply to the first tap time to land before the row is read.
        Host.RunFor(0.5f);
        Assert.Equal(("Bea", "1600"), (Rows<LeaderboardPlayerDetails>(board.leagueWiseLeaderBoardContent)[0].nameText.text, Rows<LeaderboardPlayerDetails>(board.leagueWiseLeaderBoardContent)[0].ratingText.text));
        Assert.Equal("3", board.playerInfo.rankText.text);
        // After tapping league 2, the button at index 1 is the one disabled.
        Assert.False(board.leagueButtons[1].interactable);

        board.OnLeaderboardBtnClick();
        Assert.True(Host.RunUntil(() => board.leadrboardPlayerContent.transform.childCount == 3, 5));
        // Here the player's row reads "NO NAME" in capitals, while the global board shows "No
        // Name".
        Assert.Equal(new[] { "1 Bea", "2 Cid", "3 NO NAME" }, Rows<LeaderboardPlayerDetails>(board.leadrboardPlayerContent).Select(r => r.rankText.text + " " + r.nameText.text));
        Assert.Equal("3", board.playerInfo.rankText.text);

        board.OnClickBattleLog();
        // The two battles recorded above give two log rows, Cid's first.
        Assert.True(Host.RunUntil(() => board.battleLogContent.transform.childCount == 2, 5));
        var log = Rows<BattleLogBattleDetails>(board.battleLogContent);
        Assert.Equal(("Cid", "Trial", "300"), (log[0].opponentName.text, log[0].opponentLeague.text, log[0].opponentLeagueRating.text));
        Assert.Equal(new Color32(119, 255, 0, 255), (Color32)log[0].playerName.color);
        // Bea's row shows her league as "Bronze 2" from her 1600 rating.
        Assert.Equal(("Bea", "Bronze 2", new Color32(119, 255, 0, 255)), (log[1].opponentName.text, log[1].opponentLeague.text, (Color32)log[1].opponentName.color));

        board.OnClickTopBattles(2);
        // Top battles for league 2 show one row, Bea's, with the league named "Bronze" and rated
        // 1000.
        Assert.True(Host.RunUntil(() => board.topBattlesContent.transform.childCount == 1, 5));
        Assert.Equal(("Bea", "Bronze", "1000"), (Rows<BattleLogBattleDetails>(board.topBattlesContent)[0].opponentName.text, board.topBattleLeagueName.text, board.topBattleLeagueRating.text));
        Assert.False(board.topBattleLeagueButtons[1].interactable);
        Assert.Empty(Host.Exceptions);
    }

    // D14: the player's name is edited and saved on the server; an all-digit name is refused with an
    // alert, and closing the alert puts back the saved name.
    [Fact]
    public void PlayerNameIsEditedAndSaved()
    {
        using var backend = new BackendFixture();
        HomeScene home = Home(backend);
        EditInputField edit = home.homeEditNameObject;
        // Entering edit mode makes the field writable and swaps the edit button for save.
        edit.EditDeckName();
        Assert.Equal((true, false, true, false), (edit.editeMode, edit.deckName.readOnly, edit.saveButton.activeSelf, edit.editButton.activeSelf));
        edit.deckName.text = "Ann";
        edit.SaveDeckName();
        Assert.Equal((false, true, true), (edit.editeMode, edit.deckName.readOnly, edit.editButton.activeSelf));
        Host.RunFor(0.5f);
        // The saved name is checked on the server, not just on screen.
        Assert.Contains("\"name\":\"Ann\"", BackendFixture.Await(PlayerRepository.GetUserDetailsAPI(UserRegisterationManager.currentAPI, UserStatics.userToken)));

        edit.EditDeckName();
        // An all-digit name has no letter and is refused with an alert.
        edit.deckName.text = "12345";
        edit.SaveDeckName();
        Assert.Equal("Please enter at least 1 alphabet", Popup(edit).text.text);
        // The field stays locked while the alert is open.
        Assert.False(edit.deckName.interactable);
        Popup(edit).button.onClickEvent.Invoke();
        // Closing the alert puts back the last saved name and locks the field again; PlayerPrefs
        // still holds it.
        Assert.Equal(("Ann", true, true, "Ann"), (edit.deckName.text, edit.deckName.interactable, edit.deckName.readOnly, PlayerPrefs.GetString("player_name")));
        Assert.Empty(Host.Exceptions);
    }

    // D15: a tip from the server at once and again every 5 s; with the server gone the last tip stays.
    [Fact]
    public void LoadingScreenShowsAServerTipEveryFiveSeconds()
    {
        using var backend = new BackendFixture();
        LoadingScreenTips tips = null;
        Host.Load(() => tips = Make<LoadingScreenTips>("Tips"));
        // The first tip comes from the server within two seconds of the component loading.
        Assert.True(Host.RunUntil(() => tips.tipAreaText.text != "", 2));
        Assert.Contains(tips.tipAreaText.text, BackendServer.Tips);

        tips.tipAreaText.text = "";
        // Cleared by hand, the text stays empty for 4.5 s and is refilled within the next second,
        // pinning the cycle at about 5 s.
        Host.RunFor(4.5f);
        Assert.Equal("", tips.tipAreaText.text);
        Assert.True(Host.RunUntil(() => tips.tipAreaText.text != "", 1));

        backend.Server.Stop();
        tips.tipAreaText.text = "last tip";
        // 5.5 s with the server stopped covers one more cycle, and the tip set by hand is kept.
        Host.RunFor(5.5f);
        Assert.Equal("last tip", tips.tipAreaText.text);
        Assert.Empty(Host.Exceptions);
    }

    // D12: with the server gone, the leaderboard starts without the player's details, and the
    // battle log and top battle tabs stay empty.
    [Fact]
    public void LeaderboardStartsAndItsBattleTabsStayEmptyWithTheServerGone()
    {
        using var backend = new BackendFixture();
        HomeScene home = Home(backend);
        LeaderboardManager board = home.leaderboardManager;
        // The server stops after _Home has loaded, so only the rerun of Start and the tab requests
        // below meet a dead server.
        backend.Server.Stop();
        board.Start();
        Host.RunFor(1);
        Assert.Empty(Host.Exceptions);

        board.leagueButtons = Enumerable.Range(0, 6).Select(i => Make<Button>("League" + i)).ToList();
        board.topBattleLeagueButtons = Enumerable.Range(0, 6).Select(i => Make<Button>("Top" + i)).ToList();

        board.OnClickBattleLog();
        board.OnClickTopBattles(2);
        Host.RunFor(1);
        // Both lists stay empty: no rows are built when the requests fail.
        Assert.Equal((0, 0), (board.battleLogContent.transform.childCount, board.topBattlesContent.transform.childCount));
        Assert.Empty(Host.Exceptions);
    }
}
