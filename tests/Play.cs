using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the example as a user does, with its own records folder.
public abstract class Play : IDisposable
{
    protected readonly string folder = Directory.CreateTempSubdirectory().FullName;

    protected Play()
    {
        Application.persistentDataPath = folder;
        Time.timeScale = 1f;
        Host.Start();
    }

    public void Dispose() => Directory.Delete(folder, true);

    protected static string Run(params string[] lines)
    {
        string screen = null;
        foreach (string line in lines)
            screen = Host.Command(line);
        return screen;
    }

    protected static T Active<T>() => Engine.Active<T>().FirstOrDefault();

    protected static PlayerController Player => Active<PlayerController>();

    protected static Gauge Gauge => Player.GetComponent<Gauge>();

    protected static bool Shown(string name) => Engine.Active<Transform>().Any(t => t.name == name);

    protected static void Enter(string level) => Run("call TitleScreen.PlayButon", "call LevelSelector." + level);

    // Plays on a tenth of a second at a time until done, for at most the given seconds.
    protected static void WaitUntil(Func<bool> done, float seconds = 30f)
    {
        for (float waited = 0f; waited < seconds && !done(); waited += 0.1f)
            Run("wait 0.1");
    }
}
