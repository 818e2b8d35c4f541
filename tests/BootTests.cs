using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class BootTests
{
    // A1: the splash bar runs to 100% once the login has its details, decks and token, then
    // scene index 1 loads.
    [Fact]
    public void SplashRunsTo100PercentAfterTheLoginThenLoadsHome()
    {
        using var backend = new BackendFixture();
        VideoSplash splash = null;
        UserRegisterationManager login = null;
        Host.Load(() =>
        {
            new GameObject("UserDataManager").AddComponent<UserDataManager>();
            login = new GameObject("UserRegisterationManager").AddComponent<UserRegisterationManager>();
            splash = Host.Fill(new GameObject("VideoSplash").AddComponent<VideoSplash>());
        });
        string progressAtLoad = null;
        SceneManager.sceneLoaded += (scene, mode) => progressAtLoad = splash.sliderValueText.text;

        Assert.True(Host.RunUntil(() => SceneManager.GetActiveScene().name == "_Home", 30));

        Assert.True(login.getUserDetail && login.Getdeck && login.Settoken);
        Assert.Equal("100%", progressAtLoad);
        Assert.Equal(0, PlayerPrefs.GetInt("SceneIndex", -1));
        Assert.Empty(Host.Exceptions);
    }

    // A2: the splash shows the login button unless already logged in; a wallet tap keeps the
    // login options; the test screens cycle; the wallet button loads AuthenticationKit.
    [Fact]
    public void SplashLoginButtonsFollowTheLoginState()
    {
        Engine.Fresh();
        SplashScreenUiController ui = null;
        Host.Load(() =>
        {
            new GameObject("UserDataManager").AddComponent<UserDataManager>();
            ui = Host.Fill(new GameObject("Splash").AddComponent<SplashScreenUiController>());
            ui.MainCanvasObj = new List<GameObject> { new GameObject("A"), new GameObject("B"), new GameObject("C") };
        });
        ui.loginButtonParent.SetActive(false);
        Host.RunFor(2.1f);
        Assert.True(ui.loginButtonParent.activeSelf);
        Assert.False(ui.loginOptionParent.activeSelf);

        UserDataManager.Instance.alreadyLogin = true;
        ui.HandleLoginButton();
        Assert.False(ui.loginButtonParent.activeSelf);

        ui.ChangeTestUIScreen();
        ui.ChangeTestUIScreen();
        ui.ChangeTestUIScreen();
        Assert.Equal(new[] { true, false, false }, ui.MainCanvasObj.ConvertAll(o => o.activeSelf).ToArray());

        new GameObject("Wallet").AddComponent<clickonwalletButton>().WalletLoginClicked();
        Host.Step();
        Assert.True(UserDataManager.Instance.WalletLoginTap);
        Assert.Equal("AuthenticationKit", SceneManager.GetActiveScene().name);
    }

    // A4: the scene loads once its time has passed, not before.
    [Fact]
    public void TimedLoadWaitsForItsTime()
    {
        Engine.Fresh();
        Host.Load(() =>
        {
            var loader = new GameObject("Loader").AddComponent<LoadSceneAfterGivenTime>();
            loader.sceneName = "_Home";
            loader.time = 3f;
        });
        Host.RunFor(2.9f);
        Assert.Equal("SplashScene", SceneManager.GetActiveScene().name);
        Host.RunFor(0.2f);
        Assert.Equal("_Home", SceneManager.GetActiveScene().name);
    }

    // A1: the splash that starts a frame before the login exists waits for it, then loads home.
    [Fact]
    public void SplashStartedBeforeTheLoginWaitsForIt()
    {
        using var backend = new BackendFixture();
        UserRegisterationManager.instance = null;
        Host.Load(() => Host.Fill(new GameObject("VideoSplash").AddComponent<VideoSplash>()));
        Host.Step();
        Host.Load(() =>
        {
            new GameObject("UserDataManager").AddComponent<UserDataManager>();
            new GameObject("UserRegisterationManager").AddComponent<UserRegisterationManager>();
        });
        Assert.True(Host.RunUntil(() => SceneManager.GetActiveScene().name == "_Home", 30));
        Assert.Empty(Host.Exceptions);
    }
}
