/*
 * Starts a local backend, awaits a web request to it from an async method, and drives the player
 * loop until that method resumes.
 */
using System;
using Backend;
using UnityEngine;
using UnityEngine.Networking;
using Xunit;

public class AwaiterTests
{
    // B3: `await request.SendWebRequest()` resumes, in the player loop, once the request is done.
    [Fact]
    public void AwaitResumesOnTheMainThreadAfterTheRequestCompletes()
    {
        Engine.Fresh();
        var backend = new BackendServer();
        string api = backend.Start();
        bool? doneWhenResumed = null;
        int resumedOn = -1;

        async void Send()
        {
            var www = UnityWebRequest.Get(api + "users/get-all-leagues");
            await www.SendWebRequest();
            doneWhenResumed = www.isDone;
            resumedOn = Environment.CurrentManagedThreadId;
        }

        Send();
        // Send returns at its first await, so nothing has resumed before the loop runs.
        Assert.Null(doneWhenResumed);
        // The continuation runs only while RunUntil steps the loop, for up to 5 seconds.
        Assert.True(Host.RunUntil(() => doneWhenResumed != null, 5f));
        backend.Stop();

        Assert.True(doneWhenResumed);
        // A matching thread id shows it resumed on the test's thread, not a pool thread.
        Assert.Equal(Environment.CurrentManagedThreadId, resumedOn);
    }
}
