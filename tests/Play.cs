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

    protected static string Run(params string[] lines) => lines.Select(Host.Command).Last();

    protected static T Active<T>() => Engine.Active<T>().FirstOrDefault();
}
