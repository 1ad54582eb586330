using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts on an empty scene with no saved data, and reads what the game logged.
/// </summary>
public abstract class GameTest : IDisposable
{
    readonly TextWriter m_console = Console.Out;
    protected readonly StringWriter Log = new StringWriter();

    protected GameTest()
    {
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId));
        PlayerLoop.Reset();
        PlayerPrefs.DeleteAll();
        Console.SetOut(Log);
    }

    public virtual void Dispose()
    {
        Console.SetOut(m_console);
        PlayerLoop.Reset();
    }

    protected string[] Lines
    {
        get { return Log.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries); }
    }
}
