// What Unity would read from the scene and prefab files, created here for the start and the tests:
// the home scene's objects with the links the scene sets between the game's components, the data
// its inspector holds (leagues, badges, avatars, mode options, sound volumes), and the prefabs the
// game loads or instantiates (popups, leaderboard rows).
using System.Collections.Generic;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

/// <summary>
/// Home calls Popups, Avatars and Sound itself, so the other builders are needed on their own only
/// where a caller wants just those pieces.
/// </summary>
public static class Scenes
{
    /// <summary>Creates what _Home holds (use as its scene builder, or inside Host.Load).</summary>
    public static HomeScene Home()
    {
        // The popup prefabs are registered before any of the scene's components are added.
        Popups();
        // One avatars asset serves both AvatarManager and CharacterSelection, so the two read the
        // same list.
        AvatarsListScriptableObject avatars = Avatars();
        new GameObject("InternetCheckingManager").AddComponent<InternetCheckingManager>();
        new GameObject("PhotonNetworkManager").AddComponent<PhotonNetworkManager>();
        new GameObject("OnlineMultiplayerManager").AddComponent<OnlineMultiplayerManager>();
        new GameObject("MetaMaskTcgAPI").AddComponent<MetaMaskTcgAPI>();
        new GameObject("AvatarInfoAPI").AddComponent<AvatarInfoAPI>();
        Sound();
        new GameObject("AvatarManager").AddComponent<AvatarManager>().avatarItemsListObject = avatars;
        var leagues = new GameObject("LeagueManager").AddComponent<LeagueManager>();
        leagues.playerLeagueData = new PlayerLeagueData();
        leagues.onChainUserdata = new UserDetail();
        leagues.gameLeagues = new List<GameLeague>();
        // The array holds 17 bounds for the 16 leagues. The last bound serves only as the upper
        // limit of league 15: max = 12300 - 1, so league 15 covers 11900 to 12299, and league 0
        // covers 0 to 999.
        int[] mins = { 0, 1000, 1500, 2000, 2800, 3600, 4400, 5300, 6200, 7100, 8000, 9000, 10000, 10800, 11500, 11900, 12300 };
        for (int i = 0; i < 16; i++)
        {
            // League 0 forms group 0 alone. After it, every three leagues share a group: leagues 1
            // to 3 are group 1, and leagues 13 to 15 are group 5. For i = 7, group = 1 + 6 / 3 =
            // 3, so maxDeckCards = 25 and maxManaCard = 6. For i = 15, group = 5, so the values
            // are 35 and 8.
            int group = i == 0 ? 0 : 1 + (i - 1) / 3;
            // Each league's name is the enum value equal to its position, and its default points
            // equal its lower bound.
            leagues.gameLeagues.Add(new GameLeague { name = (GameLeaguesNames)i, range = new LeagueRange { min = mins[i], max = mins[i + 1] - 1 },
                defaultPoints = mins[i], maxDeckCards = 10 + 5 * group, maxManaCard = 3 + group });
        }
        leagues.leagueBadgesList = new List<Sprite>();
        // Each name of GameLeaguesNameByGroup gets one badge sprite named after it, in the enum's
        // value order.
        foreach (string name in System.Enum.GetNames(typeof(GameLeaguesNameByGroup))) leagues.leagueBadgesList.Add(new Sprite { name = name });
        new GameObject("DeckSection").AddComponent<DeckSection>();

        // The lines below use fields such as mode, ArenaSectionGameObj and otpVerifiEmail
        // directly, so they rely on Host.Fill having set them.
        var home = Host.Fill(new GameObject("HomeScene").AddComponent<HomeScene>());
        // The leaderboard gets its row prefab, GlobalRow, built with a LeaderboardTextHolder, and
        // a page size of 20.
        home.leaderboardManager = Host.Fill(new GameObject("Leaderboard").AddComponent<LeaderboardManager>());
        (home.leaderboardManager.userPrefab, home.leaderboardManager.pageSize) = (Host.Prefab("GlobalRow", root => Host.Fill(root.AddComponent<LeaderboardTextHolder>())), 20);
        // The options get indexes 0 to 2, as GameType1 to GameType3.
        for (int i = 1; i <= 3; i++) home.mode.options.Add(new Dropdown.OptionData("GameType" + i));
        // The listener receives the option index, so picking GameType2 sets UpdateGamemode to 1.
        home.mode.onValueChanged.AddListener(value => home.UpdateGamemode = value);
        home.homeEditNameObject = Host.Fill(new GameObject("PlayerName").AddComponent<EditInputField>());
        home.characterSelection = Host.Fill(new GameObject("CharacterSelection").AddComponent<CharacterSelection>());
        // Set finds the field by name, public or not. If no field has that name, GetField returns
        // null and the call throws.
        Set(home.characterSelection, "avatarItemsListObject", avatars);
        // Only the arena and game mode navigators are stored on HomeScene. The settings and OTP
        // panels just get one each.
        home.ArenaSectionInputNav = home.ArenaSectionGameObj.AddComponent<Advanced_InputNavigator>();
        home.GameModeSectionInputNav = home.gameModeOptions.AddComponent<Advanced_InputNavigator>();
        home.settingSection.AddComponent<Advanced_InputNavigator>();
        home.emailVerifyOtpPanel.AddComponent<Advanced_InputNavigator>();
        home.dropDownGameObject.AddComponent<TMP_Dropdown>();
        home.dropDownGameObject.AddComponent<Image>();
        home.verifyButton.AddComponent<Button>();
        home.SendAgainBtn.AddComponent<Button>();
        home.errorTextPIN.gameObject.AddComponent<Animator>();
        // These panels start inactive, so each one appears only when the game activates it.
        foreach (GameObject hidden in new[] { home.TossSceneObject, home.AvatarSelectionPanel, home.emailVerifyOtpPanel, home.verifiedButton,
                     home.quitpannel, home.shopScreen, home.settingSection, home.gameModeOptions, home.treasureBoxPopup, home.timerTextForOtp.gameObject })
            hidden.SetActive(false);
        // Each mode button gets an Image as its image, so code that recolours the button has one
        // to change.
        home.LeagueButton.image = home.LeagueButton.gameObject.AddComponent<Image>();
        home.CasualButton.image = home.CasualButton.gameObject.AddComponent<Image>();
        (home.ownerTempUId, home.otpVerifiEmail) = (new List<string>(), new List<TMP_InputField>());
        // There are four OTP fields, named Otp0 to Otp3, in the order the list keeps them.
        for (int i = 0; i < 4; i++) home.otpVerifiEmail.Add(new GameObject("Otp" + i).AddComponent<TMP_InputField>());
        // Each toggle goes under ToggleGroup with two children in a fixed order: a Background
        // Image first, then a Label text.
        foreach (string name in new[] { "ArenaToggle", "SettingToggle", "LeaderboardToggle", "DeckToggle" })
        {
            var toggle = new GameObject(name).AddComponent<Toggle>();
            toggle.transform.SetParent(home.ToggleGroup.transform);
            new GameObject("Background").AddComponent<Image>().transform.SetParent(toggle.transform);
            new GameObject("Label").AddComponent<TextMeshProUGUI>().transform.SetParent(toggle.transform);
        }
        return home;
    }

    /// <summary>The sound manager: its sources under it (so kept across scene loads with it), one mixer with the exposed volumes.</summary>
    public static GameSoundManager Sound()
    {
        var sound = Host.Fill(new GameObject("GameSoundManager").AddComponent<GameSoundManager>());
        // Every non-public instance field is checked. A field that is null or holds no AudioSource
        // fails the pattern and is skipped.
        foreach (FieldInfo f in typeof(GameSoundManager).GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
            if (f.GetValue(sound) is AudioSource source) source.transform.SetParent(sound.transform);
        // The mixer read from BGAudioMixer is also stored as longBgAudioMixer, so both fields name
        // one mixer.
        var mixer = (AudioMixer)typeof(GameSoundManager).GetField("BGAudioMixer", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(sound);
        Set(sound, "longBgAudioMixer", mixer);
        foreach (string parameter in new[] { "BGVolume", "GPVolume", "sfxVolume", "musicVolume" })
        {
            // Each volume field holds its own parameter name; for example, BGVolume holds
            // "BGVolume". The mixer exposes that name with a starting value of 0.
            Set(sound, parameter, parameter);
            mixer.exposedParameters[parameter] = 0f;
        }
        return sound;
    }

    /// <summary>The popup prefabs under Resources/ that the scenes open by name.</summary>
    public static void Popups()
    {
        // All five one-button prefabs are built the same way: an Image on the root, and a
        // PopupOneButton whose four buttons are separate MenuButton objects.
        foreach (string name in new[] { "_PopupOneButton", "_PopupOneButtonNew", "_PopupFuel", "_PopupUpdateNew", "_PopupOneButtonBattleCount" })
            Host.Prefab(name, root =>
            {
                root.AddComponent<Image>();
                var popup = Host.Fill(root.AddComponent<PopupOneButton>());
                (popup.button, popup.buildDeckButton, popup.welranixButtonText, popup.jpPopupButton) = (Menu("Button"), Menu("BuildDeck"), Menu("PortalLink"), Menu("JP"));
            });
        Host.Prefab("PopupTwoButtons", root =>
        {
            var popup = Host.Fill(root.AddComponent<PopupTwoButtons>());
            (popup.button, popup.button2) = (Menu("Button"), Menu("Button2"));
        });
        // PopupLoading goes through Host.Fill, while PopupLogin only gets its component added.
        Host.Prefab("PopupLoading", root => Host.Fill(root.AddComponent<PopupLoading>()));
        Host.Prefab("PopupLogin", root => root.AddComponent<PopupLogin>());
    }

    /// <summary>The avatars asset: eight avatars, each with its picture.</summary>
    public static AvatarsListScriptableObject Avatars()
    {
        var list = ScriptableObject.CreateInstance<AvatarsListScriptableObject>();
        list.avatarItems = new List<AvatarItemsScriptableObject>();
        // The avatars are named Avatar0 to Avatar7, and each picture sprite carries its avatar's
        // name.
        for (int i = 0; i < 8; i++)
        {
            var item = ScriptableObject.CreateInstance<AvatarItemsScriptableObject>();
            (item.avatarName, item.avatarImageFull) = ("Avatar" + i, new Sprite { name = "Avatar" + i });
            list.avatarItems.Add(item);
        }
        return list;
    }

    /// <summary>
    /// Each call makes a new root object holding a single MenuButton.
    /// </summary>
    static MenuButton Menu(string name) => new GameObject(name).AddComponent<MenuButton>();

    /// <summary>Sets a private serialized field, as the scene file does.</summary>
    public static void Set(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
}
