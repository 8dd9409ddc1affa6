// Shared set-up: each test plays on its own save file, through the start's own command lines.
using System;
using System.IO;
using System.Text;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
    protected readonly string SaveFile = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N") + ".json");

    protected GameTest()
    {
        PlayerPrefs.FilePath = SaveFile;
    }

    /// <summary>Starts the game as the program does, on the test's save file.</summary>
    protected void Start()
    {
        PlayerPrefs.FilePath = SaveFile;
        Player.Start();
    }

    /// <summary>Runs the lines as a player types them and returns all that they print.</summary>
    protected static string Play(params string[] lines)
    {
        var sb = new StringBuilder();
        foreach (var line in lines) sb.AppendLine(Player.Execute(line));
        return sb.ToString();
    }

    public void Dispose()
    {
        EngineHost.Reset();
        File.Delete(SaveFile);
    }
}
