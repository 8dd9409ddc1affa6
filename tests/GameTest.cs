// Shared set-up: each test plays on its own save file, through the start's own command lines.
using System;
using System.Globalization;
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

    /// <summary>Starts again as a new run of the program does: the save file is kept and the save
    /// state that GameManager holds in static fields is dropped, as a new process starts without it.</summary>
    protected void Restart()
    {
        GameManager.gameInfo = null;
        GameManager.DataDaiLyTask = null;
        Start();
    }

    /// <summary>Makes a save whose tutorial stands at that step, then starts on it.</summary>
    protected void StartOnSave(LevelTutorial step, bool complete)
    {
        Start();
        StStorageLocal.SetCompleteTutorial(new Tutorial { currentLevelTutorial = step, isCompleteLevel = complete });
        Restart();
    }

    /// <summary>Runs the lines as a player types them and returns all that they print.</summary>
    protected static string Play(params string[] lines)
    {
        var sb = new StringBuilder();
        foreach (var line in lines) sb.AppendLine(Player.Execute(line));
        return sb.ToString();
    }

    /// <summary>Holds the stick in the direction from the beam's origin to the point.</summary>
    protected static void HoldToward(Vector3 to)
    {
        Vector3 d = to - PlayerController.instance.Laser.transform.position;
        Play(string.Format(CultureInfo.InvariantCulture, "hold {0:0.###} {1:0.###}", d.x, d.y));
    }

    /// <summary>Every test also fails when a script threw on the way (the engine only logs it).</summary>
    public void Dispose()
    {
        string errors = string.Join("; ", EngineHost.Errors);
        EngineHost.Reset();
        File.Delete(SaveFile);
        Assert.Equal("", errors);
    }
}
