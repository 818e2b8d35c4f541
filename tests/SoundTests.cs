using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Fusion;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class SoundTests
{
    const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;

    static T Get<T>(GameSoundManager m, string field) => (T)typeof(GameSoundManager).GetField(field, Private).GetValue(m);
    static string[] Played(GameSoundManager m, string source) => Get<AudioSource>(m, source).oneShots.Select(c => c.name).ToArray();

    static GameSoundManager Load()
    {
        GameSoundManager m = null;
        Host.Load(() => m = Scenes.Sound());
        return m;
    }

    // C1: Start applies the saved levels (20·ln v, as the code computes them) and plays the long
    // clip at the intro level; each scene name then gets its clip, faded in to the given volume.
    [Fact]
    public void StartAppliesSavedVolumesAndSceneMusicFadesIn()
    {
        Engine.Fresh();
        PlayerPrefs.SetFloat("BGSOUND", 0.25f);
        GameSoundManager m = Load();
        Host.Step();
        Dictionary<string, float> mixer = Get<AudioMixer>(m, "BGAudioMixer").exposedParameters;
        AudioSource music = Get<AudioSource>(m, "longBGAudioSource");
        Assert.Equal(Mathf.Log(0.25f) * 20, mixer["BGVolume"], 3);
        Assert.Equal(Mathf.Log(0.5f) * 20, mixer["sfxVolume"], 3);
        Assert.True(music.isPlaying);
        Assert.Equal("longBgClip", music.clip.name);
        Assert.Equal(Mathf.Log10(0.2f) * 20, mixer["musicVolume"], 3);

        foreach (var (scene, clip) in new[] { ("win", "winBgClip"), ("lose", "loseBgClip"), ("_Game", "gameBgClip"), ("_Home", "longBgClip") })
        {
            EventManager.OnBackgroundMusicDelegateEvent(scene, 0.5f);
            Host.RunFor(1.1f);
            Assert.StartsWith(clip, music.clip.name);
            Assert.Equal(Mathf.Log10(0.5f) * 20, mixer["musicVolume"], 3);
        }
        Assert.Empty(Host.Exceptions);
    }

    // Singleton: the manager a later scene holds gives way to the kept one, so a sound plays once.
    [Fact]
    public void OneManagerIsKeptAcrossSceneLoads()
    {
        Engine.Fresh();
        GameSoundManager m = Load();
        Host.SceneBuilders["_Home"] = () => Scenes.Sound();
        SceneManager.LoadScene("_Home");
        Host.Step();
        EventManager.OnInvokeNextButtonClickEvent();
        Assert.Same(m, GameSoundManager.Instance);
        Assert.Single(Object.FindObjectsOfType<GameSoundManager>());
        Assert.Equal(new[] { "nextButtonAudioClip" }, Played(m, "buttonClickAudioSource"));
    }

    // C2: events play their clips; a card pick is held for 0.5 s, the card place layers follow
    // each other and the turn voice follows its cue by 0.4 s.
    [Fact]
    public void EventsPlayTheirClipsWithTheirThrottles()
    {
        Engine.Fresh();
        GameSoundManager m = Load();
        EventManager.OnInvokeCardClickSoundEvent();
        EventManager.OnInvokeCardClickSoundEvent();
        EventManager.CardPlaceSoundEvent();
        EventManager.YourTurnEvent();
        Assert.Equal(new[] { "cardPickClip" }, Played(m, "cardAudioSource"));
        Assert.Empty(Played(m, "voiceSource"));
        Host.RunFor(0.6f);
        EventManager.OnInvokeCardClickSoundEvent();
        Assert.Equal(new[] { "cardPickClip", "cardPickClip" }, Played(m, "cardAudioSource"));
        Assert.Equal(new[] { "cardPlaceSoundClip0" }, Played(m, "gamePlayAudioSourceMulti"));
        Assert.Equal(new[] { "yourTurnSoundWithClip", "cardPlaceSoundClip4" }, Played(m, "gamePlayAudioSourceLow"));
        Assert.Equal(new[] { "cardPlaceSoundClip1" }, Played(m, "gamePlayAudioSourceLow2"));
        Assert.Equal(new[] { "yourTurnSoundClip" }, Played(m, "voiceSource"));
    }

    // C2: a card destroy explodes 0.1 s later and reports on the local player's manager only; the
    // three destroy sounds share one 0.5 s gate, and the player-destroy one reports nothing.
    [Fact]
    public void CardDestroyReportsOnTheLocalPlayersManager()
    {
        Engine.Fresh();
        GameSoundManager m = Load();
        new GameObject("Player").AddComponent<DemoHumanPlayer>();
        // The game server, the persistent league manager and the decks: the local player's object registers with its default deck.
        new GameObject("Server").AddComponent<CCGKit.Server>();
        new GameObject("ServerRunnerManager").AddComponent<ServerRunnerManager>();
        new GameObject("LeagueManager").AddComponent<LeagueManager>().playerLeagueData = new PlayerLeagueData { currentLeague = new GameLeague { name = GameLeaguesNames.Trial } };
        CCGKit.GameManager.Instance.Initialize();
        CCGKit.GameManager.Instance.playerDecks = new List<CCGKit.Deck> { new CCGKit.Deck() };
        var runner = new GameObject("Runner").AddComponent<NetworkRunner>();
        runner.StartGame(new StartGameArgs { GameMode = Fusion.GameMode.Host });
        var prefab = new GameObject("Rpc").AddComponent<NetworkObject>();
        prefab.gameObject.AddComponent<ServerRpcManager>();
        prefab.gameObject.SetActive(false);
        runner.Spawn(prefab, inputAuthority: runner.LocalPlayer).gameObject.SetActive(true);
        runner.Spawn(prefab).gameObject.SetActive(true);
        int resumed = 0;
        Application.LogCallback count = (text, stack, type) => resumed += text == "Rpc_PlayerPlacedCard called from client" ? 1 : 0;
        Application.logMessageReceived += count;
        try
        {
            EventManager.CardDestorySoundEvent();
            EventManager.PlayerCardDestorySoundEvent();
            Host.RunFor(0.2f);
            Assert.Equal(new[] { "EnemyCardDestroyedClip1" }, Played(m, "gamePlayAudioSourceMultiSecond"));
            Assert.Equal(new[] { "AttackExplosion" }, Played(m, "gamePlayAudioSourceMulti"));
            Assert.Equal(1, resumed);
            Host.RunFor(0.4f);
            EventManager.CardPlayerDestorySoundEvent();
            Host.RunFor(0.2f);
            Assert.Equal(new[] { "cardDestroyClip", "cardDestroyClip" }, Played(m, "voice1"));
            Assert.Equal(1, resumed);
        }
        finally { Application.logMessageReceived -= count; }
        Assert.Empty(Host.Exceptions);
    }

    // C3: the panel shows the saved levels; a slider and a mute set the mixer and the prefs;
    // cancel puts the levels back and resumes the match with only this menu's navigator off.
    [Fact]
    public void SettingsSetTheMixerAndCancelRestoresAndResumes()
    {
        Engine.Fresh();
        PlayerPrefs.SetFloat("GPSOUND", 0.8f);
        GameSoundManager m = Load();
        settingsound panel = null;
        resumeGame menu = null;
        Advanced_InputNavigator board = null;
        Host.SceneBuilders["_Game"] = () =>
        {
            new GameObject("GameUI").AddComponent<GameUI>().ispause = true;
            panel = Host.Fill(new GameObject("Settings").AddComponent<settingsound>());
            panel.bg.onValueChanged.AddListener(_ => panel.SetBGVolume(panel.bg));
            panel.gp.onValueChanged.AddListener(_ => panel.SetGPVolume(panel.gp));
            menu = new GameObject("Menu").AddComponent<resumeGame>();
            menu.soundSetting = panel;
            menu.navigator = menu.gameObject.AddComponent<Advanced_InputNavigator>();
            board = new GameObject("Board").AddComponent<Advanced_InputNavigator>();
            board.enabled = false;
        };
        SceneManager.LoadScene("_Game");
        Host.Step();
        Host.Step();
        Dictionary<string, float> mixer = Get<AudioMixer>(m, "BGAudioMixer").exposedParameters;
        Assert.Equal(0.8f, panel.gp.value);

        panel.gp.value = 0.2f;
        panel.MuteBG();
        Assert.Equal(Mathf.Log(0.2f) * 20, mixer["GPVolume"], 3);
        Assert.Equal(Mathf.Log(0.001f) * 20, mixer["BGVolume"], 3);
        Assert.Equal(0.001f, PlayerPrefs.GetFloat("BGSOUND"));

        menu.OnClickCancleButton();
        Assert.Equal(0.8f, PlayerPrefs.GetFloat("GPSOUND"));
        Assert.Equal(Mathf.Log(0.5f) * 20, mixer["BGVolume"], 3);
        Assert.False(GameUI.Instance.ispause);
        Assert.False(menu.navigator.enabled);
        Assert.True(board.enabled);
        Assert.Empty(Host.Exceptions);
    }
}
