using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine's state is shared: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Game
{
    // Loads the scene of that build index as the example does, for a new player unless told otherwise,
    // and runs its first frame.
    public static void Open(int buildIndex, bool newPlayer = true)
    {
        if (newPlayer)
            PlayerPrefs.DeleteAll();
        GamePlayController.isOver = false;
        Host.quit = false;
        Scenes.Register();
        Host.Load(buildIndex);
        Host.Frame();
    }

    public static T Find<T>() where T : Component => UnityEngine.Object.FindObjectOfType<T>();

    public static string Output(Action act)
    {
        var before = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try { act(); }
        finally { Console.SetOut(before); }
        return output.ToString();
    }
}
