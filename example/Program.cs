// The start: does the host's part of what the Unity player would do. It starts the backend
// stand-in, points the game at it, creates what the boot scene holds, runs the player loop and,
// when the game loads the next scene, creates what that scene holds. The log goes to the console.
using System;
using System.IO;
using System.Threading;
using Backend;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    public static int Main(string[] args)
    {
        var backend = new BackendServer();
        Environment.SetEnvironmentVariable("GAME_API_URL", backend.Start());
        Environment.SetEnvironmentVariable("CONNECTION_TEST_HOST", backend.ApiUrl);
        Host.Reset(args.Length > 0 ? args[0] : Path.Combine(Path.GetTempPath(), "game-example"));

        Host.SceneBuilders["SplashScene"] = () =>
        {
            new GameObject("GameLogger").AddComponent<GameLogger>();
            new GameObject("UserDataManager").AddComponent<UserDataManager>();
            new GameObject("UserRegisterationManager").AddComponent<UserRegisterationManager>();
            Host.Fill(new GameObject("SplashScreenUiController").AddComponent<SplashScreenUiController>());
            Host.Fill(new GameObject("VideoSplash").AddComponent<VideoSplash>());
        };
        Host.SceneBuilders["_Home"] = () => Scenes.Home();
        Host.Load(Host.SceneBuilders["SplashScene"]);

        bool home = Host.RunUntil(() => SceneManager.GetActiveScene().name == "_Home", 120f);
        Debug.Log(home ? "Reached the _Home scene at " + Time.time.ToString("F1") + " s" : "The _Home scene was not reached");
        // D1: the home start-up shows the player's data (after LeagueManager's half-second real-time pause).
        home = home && Host.RunUntil(() => LeagueManager.Instance.getUserDetails != null && HomeScene.instance.SeasonData != null, 30f);
        Thread.Sleep(600);
        home = home && Host.RunUntil(() => HomeScene.instance.fuel.text != "", 5f);
        if (home)
            Debug.Log("Home: league " + HomeScene.instance.league + ", rating " + HomeScene.instance.ratingsText.text + ", fuel " + HomeScene.instance.fuel.text
                      + ", season " + HomeScene.instance.seasonID_text.text + " day " + HomeScene.instance.curentSeasonDayAndDurationValue_text.text
                      + ", rewards " + HomeScene.instance.notificationText.text);
        backend.Stop();
        return home && Host.Exceptions.Count == 0 ? 0 : 1;
    }
}
