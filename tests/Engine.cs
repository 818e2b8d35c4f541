using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in keeps static state, as the player does: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A fresh player for each test, with its own persistent data folder.</summary>
public static class Engine
{
    public static string Fresh()
    {
        string path = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        Debug.Silent = true;
        Host.SceneBuilders.Clear();
        Host.Reset(path);
        return path;
    }
}
