using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Fusion;
using Fusion.Sample.DedicatedServer;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class WindowTests
{
    /// <summary>A port on this machine that answers, pointed at by the connectivity setting.</summary>
    static TcpListener Online()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        Environment.SetEnvironmentVariable(ConnectionTester.HostSetting, "127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port);
        return listener;
    }

    /// <summary>The boot scene's checker, run until its first result is in.</summary>
    static void Boot()
    {
        Host.Load(() => new GameObject("InternetCheckingManager").AddComponent<InternetCheckingManager>());
        Host.RunFor(0.5f);
    }

    static DemoHumanPlayer StartedMatch()
    {
        var player = new GameObject("Player").AddComponent<DemoHumanPlayer>();
        player.StartCoroutine(player.startGame(null));
        return player;
    }

    // A5: in a match against the AI, losing the host shows the offline popup (and Test's dialog)
    // and sends the player to _Home.
    [Fact]
    public void GoingOfflineInAnAIMatchShowsThePopupAndReturnsHome()
    {
        Engine.Fresh();
        OnlineMultiplayerManager.mode = OnlineMultiplayerManager.GameMode.Casual;
        TcpListener listener = Online();
        try
        {
            Boot();
            InternetCheck check = null;
            Test test = null;
            Host.Load(() =>
            {
                new GameObject("PhotonNetworkManager").AddComponent<PhotonNetworkManager>().AI = true;
                StartedMatch();
                check = Host.Fill(new GameObject("InternetCheck").AddComponent<InternetCheck>());
                test = Host.Fill(new GameObject("Test").AddComponent<Test>());
                InternetCheckingManager.Instance._connectionTester.onInternetUpdate.AddListener(test.OnNetworkChanged);
            });
            GameObject popup = WidgetTests.Field<GameObject>(check, "container");
            GameObject dialog = WidgetTests.Field<GameObject>(test, "dialog");
            popup.SetActive(false);
            dialog.SetActive(false);
            Host.Step();
            Assert.Equal("You are offline. Please wait for reconnect...", check.noteText.text);

            listener.Stop();
            Assert.True(Host.RunUntil(() => SceneManager.GetActiveScene().name == "_Home", 5));
            Assert.True(popup.activeSelf && dialog.activeSelf && check.NetworkPopupShowned);
        }
        finally { listener.Stop(); Environment.SetEnvironmentVariable(ConnectionTester.HostSetting, null); }
    }

    // A5: outside a match the popup hides; back online Test's dialog hides; in an online match whose Fusion runner shut down, coming back restarts the client after 5 s.
    [Fact]
    public void BackOnlineHidesThePopupAndRestartsTheClientAfterAFusionShutdown()
    {
        Engine.Fresh();
        TcpListener listener = Online();
        try
        {
            Boot();
            InternetCheck check = null;
            Test test = null;
            Host.Load(() =>
            {
                new GameObject("PhotonNetworkManager").AddComponent<PhotonNetworkManager>();
                var client = new GameObject("ClientManager").AddComponent<ClientManager>();
                client.runnerPrefab = Host.Prefab("Runner", go => go.AddComponent<NetworkRunner>()).GetComponent<NetworkRunner>();
                client.playerPrefab = Host.Prefab("ServerRpcManager", go => { go.AddComponent<NetworkObject>(); go.AddComponent<ServerRpcManager>(); }).GetComponent<ServerRpcManager>();
                check = Host.Fill(new GameObject("InternetCheck").AddComponent<InternetCheck>());
                test = Host.Fill(new GameObject("Test").AddComponent<Test>());
            });
            GameObject popup = WidgetTests.Field<GameObject>(check, "container");
            GameObject dialog = WidgetTests.Field<GameObject>(test, "dialog");

            check.OnNetworkStatusChanged(false);   // no match started: the popup hides
            Assert.False(popup.activeSelf);
            test.OnNetworkChanged(true);
            Assert.False(dialog.activeSelf);

            OnlineMultiplayerManager.mode = OnlineMultiplayerManager.GameMode.League;
            Host.Load(() => StartedMatch());
            ClientManager.Singleton.State_StartClient();
            NetworkRunner dropped = ClientManager.Singleton._instanceRunner;
            dropped.Shutdown();
            check.OnNetworkStatusChanged(true);
            Assert.True(SpinWait.SpinUntil(() => { Host.Step(); return check.isFusionStarted; }, 8000));
            Assert.True(ClientManager.Singleton._instanceRunner.IsRunning && ClientManager.Singleton._instanceRunner != dropped);
        }
        finally
        {
            OnlineMultiplayerManager.mode = OnlineMultiplayerManager.GameMode.Casual;
            listener.Stop();
            Environment.SetEnvironmentVariable(ConnectionTester.HostSetting, null);
        }
    }

    // A6: the window's size and mode are saved on quit and put back on the next launch.
    [Fact]
    public void WindowSizeAndModeAreSavedOnQuitAndRestoredOnTheNextLaunch()
    {
        string data = Engine.Fresh();
        Host.Load(() => new GameObject("AspectRatioController").AddComponent<AspectRatioController>());
        Screen.SetResolution(1280, 720, false);
        Application.Quit();

        Host.Reset(data);
        Assert.True(Screen.fullScreen);
        Host.Load(() => new GameObject("AspectRatioController").AddComponent<AspectRatioController>());
        Assert.Equal((1280, 720, false), (Screen.width, Screen.height, Screen.fullScreen));
    }

    // A6: a window keeps 16:9 (rounded down to whole ninths); F10 goes full screen at the largest
    // mode, F11 comes back to a window.
    [Fact]
    public void ResizePlayerWindowKeeps16By9AndTogglesFullScreenOnF10AndF11()
    {
        Engine.Fresh();
        Screen.SetResolution(1366, 800, false);
        Host.Load(() => new GameObject("ResizePlayerWindow").AddComponent<ResizePlayerWindow>());
        Host.Step();
        Assert.Equal((1408, 792), (Screen.width, Screen.height));

        Input.Press(KeyCode.F11);   // F11 only acts in full screen
        Input.Release(KeyCode.F11);
        Host.Step();
        Assert.False(Screen.fullScreen);
        Input.Press(KeyCode.F10);
        Input.Release(KeyCode.F10);
        Host.Step();
        Assert.Equal((1920, 1080, true), (Screen.width, Screen.height, Screen.fullScreen));

        Input.Press(KeyCode.F11);
        Input.Release(KeyCode.F11);
        Host.RunFor(0.1f);
        Assert.Equal((1920, 1080, false), (Screen.width, Screen.height, Screen.fullScreen));
    }

    // A6: the arrows step through the display's modes and hide at the ends; the full-screen switch
    // flips mode, sprite and arrows; the default is the display's size and forgets the saved one.
    [Fact]
    public void ResolutionSettingsStepThroughModesAndSwitchFullScreen()
    {
        Engine.Fresh();
        Screen.SetResolution(1366, 768, false);
        PlayerPrefs.SetInt("ScreenWidth", 1366);
        ResolutionSettings settings = null;
        Host.Load(() =>
        {
            settings = Host.Fill(new GameObject("ResolutionSettings").AddComponent<ResolutionSettings>());
            settings.nextRes.AddComponent<Button>();
            settings.previousRes.AddComponent<Button>();
            settings.fullscreenToggle.AddComponent<Image>();
            settings.fullscreenOnOff = new[] { new Sprite { name = "off" }, new Sprite { name = "on" } };
        });
        Assert.Equal("1366x768", settings.resolutionText.text);

        settings.SetRight();
        settings.SetRight();
        Assert.Equal("1920x1080", settings.resolutionText.text);
        Assert.False(settings.nextRes.activeSelf);
        settings.SetRight();
        settings.SetLeft();
        Assert.Equal((1600, 900), (Screen.width, Screen.height));
        Assert.True(settings.nextRes.activeSelf && settings.previousRes.activeSelf);

        settings.WindowedMode();
        Assert.Equal((1920, 1080, true), (Screen.width, Screen.height, Screen.fullScreen));
        Assert.Equal("on", settings.fullscreenToggle.GetComponent<Image>().sprite.name);
        Assert.False(settings.nextRes.GetComponent<Button>().interactable);
        settings.WindowedMode();
        Assert.Equal((1600, 900, false), (Screen.width, Screen.height, Screen.fullScreen));

        settings.setdefault();
        Assert.Equal((1920, 1080, true), (Screen.width, Screen.height, Screen.fullScreen));
        Assert.False(PlayerPrefs.HasKey("ScreenWidth"));
    }

    // A6: the background takes its size from the width/height ratio (its corners follow); sprites
    // scale to the world size seen by the main camera when their ratio entry matches the screen's.
    [Fact]
    public void BackgroundAndSpritesSizeToTheAspectRatio()
    {
        Engine.Fresh();
        Screen.SetResolution(2160, 1080, false);
        RectTransform background = null;
        SpriteScaler scaler = null;
        Host.Load(() =>
        {
            var camera = new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
            camera.orthographic = true;
            background = (RectTransform)new GameObject("Background").AddComponent<SetBackGroundReSize>().transform;
            scaler = new GameObject("Sprite").AddComponent<SpriteScaler>();
            JsonUtility.FromJsonOverwrite("{\"myRatios\":[{\"x\":16,\"y\":9,\"myObject\":{\"widthScaleFactor\":0.5,\"heightScaleFactor\":0.2}}]}", scaler);
        });
        Host.Step();
        Assert.Equal(new Vector2(2131.2f, 1198.8f), background.sizeDelta);
        Assert.Equal((-1065.6f, 599.4f), (background.MinX(), background.MaxY()));
        Assert.Equal(Vector3.one, scaler.transform.localScale);   // 2:1 has no entry

        Screen.SetResolution(1920, 1080, false);
        background.GetComponent<SetBackGroundReSize>().ScreenResolution();
        Host.Step();
        Assert.Equal(new Vector2(1920, 1080), background.sizeDelta);
        Assert.Equal(10f * 16 / 9 * 0.5f, scaler.transform.localScale.x, 3);
        Assert.Equal(2f, scaler.transform.localScale.y, 3);
    }
}
