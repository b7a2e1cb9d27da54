using System;
using System.IO;
using UnityEngine;
using Xunit;

// The scripts share static state (GameManager.Data, the instances), so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a clean scene in a folder of its own: the working folder (where gp.lock
/// goes), the home with its Documents folder, and the readings file. The log is captured.
/// </summary>
public abstract class SceneTest : IDisposable
{
    protected readonly string Folder = Directory.CreateTempSubdirectory("scene").FullName;
    protected readonly StringWriter Log = new StringWriter();
    protected Scene Scene;
    private readonly TextWriter console = Console.Out;
    private readonly string workingFolder = Directory.GetCurrentDirectory();
    private int edits;

    protected SceneTest()
    {
        Player.Reset();
        GameManager.Data = new PlatformData();
        GameManager.currentUnit = GameManager.Unit.percentage;
        typeof(GameManager).GetProperty("HasBeenSavedOnce").SetValue(null, false);
        Directory.CreateDirectory(Path.Combine(Folder, "Documents"));
        Environment.SetEnvironmentVariable("HOME", Folder);
        Environment.SetEnvironmentVariable("STATICVR_READINGS", Path.Combine(Folder, "readings.txt"));
        Directory.SetCurrentDirectory(Folder);
        Console.SetOut(Log);
    }

    protected void Start(string readings, bool gpLock = false)
    {
        if (gpLock)
        {
            File.WriteAllText("gp.lock", "");
        }
        Stand(readings);
        Scene = Scene.Build();
        Run(0.1f);
    }

    /// <summary>
    /// Writes the readings file; its time moves on a second an edit, as a person's edits would.
    /// </summary>
    protected void Stand(string readings)
    {
        string path = Path.Combine(Folder, "readings.txt");
        File.WriteAllText(path, readings);
        File.SetLastWriteTimeUtc(path, DateTime.UtcNow.AddSeconds(++edits));
    }

    protected static void Run(float seconds)
    {
        for (float time = 0f; time < seconds - 0.001f; time += 0.02f)
        {
            Player.Step(0.02f);
        }
    }

    public void Dispose()
    {
        Console.SetOut(console);
        Directory.SetCurrentDirectory(workingFolder);
        Directory.Delete(Folder, true);
    }
}
