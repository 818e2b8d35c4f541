// The start: does the host's part of what the Unity player would do. It starts the backend
// stand-in, points the game at it, creates what the boot scene holds, runs the player loop and,
// when the game loads the next scene, creates what that scene holds. The log goes to the console.
using System;
using System.IO;
using Backend;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    public static int Main(string[] args)
    {
        var backend = new BackendServer();
        Environment.SetEnvironmentVariable("GAME_API_URL", backend.Start());
        Host.Reset(args.Length > 0 ? args[0] : Path.Combine(Path.GetTempPath(), "game-example"));

        Host.SceneBuilders["SplashScene"] = () =>
        {
            new GameObject("GameLogger").AddComponent<GameLogger>();
            new GameObject("UserDataManager").AddComponent<UserDataManager>();
            new GameObject("UserRegisterationManager").AddComponent<UserRegisterationManager>();
            Host.Fill(new GameObject("SplashScreenUiController").AddComponent<SplashScreenUiController>());
            Host.Fill(new GameObject("VideoSplash").AddComponent<VideoSplash>());
        };
        Host.Load(Host.SceneBuilders["SplashScene"]);

        bool home = Host.RunUntil(() => SceneManager.GetActiveScene().name == "_Home", 120f);
        Debug.Log(home ? "Reached the _Home scene at " + Time.time.ToString("F1") + " s" : "The _Home scene was not reached");
        backend.Stop();
        return home && Host.Exceptions.Count == 0 ? 0 : 1;
    }
}
