using System;
using System.Threading.Tasks;
using Backend;
using UnityEngine;
using Xunit;

/// <summary>
/// The backend stand-in on a free port with GAME_API_URL pointed at it, a fresh player, and the
/// game's own sign-in run as the boot scene would run it.
/// </summary>
public sealed class BackendFixture : IDisposable
{
    public readonly BackendServer Server = new BackendServer();

    public BackendFixture()
    {
        Environment.SetEnvironmentVariable("GAME_API_URL", Server.Start());
        Engine.Fresh();
    }

    public UserRegisterationManager SignIn()
    {
        UserRegisterationManager login = null;
        Host.Load(() =>
        {
            new GameObject("UserDataManager").AddComponent<UserDataManager>();
            login = new GameObject("UserRegisterationManager").AddComponent<UserRegisterationManager>();
        });
        Assert.True(Host.RunUntil(() => login.getUserDetail && login.Getdeck && login.Settoken, 10));
        return login;
    }

    /// <summary>Runs the player loop until the game's task is done, and returns its result.</summary>
    public static T Await<T>(Task<T> task)
    {
        Assert.True(Host.RunUntil(() => task.IsCompleted, 10));
        return task.Result;
    }

    public void Dispose()
    {
        Server.Stop();
        Environment.SetEnvironmentVariable("GAME_API_URL", null);
    }
}
