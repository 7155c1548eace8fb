using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts a new life through the start's own code, in a save folder of its own, and runs typed
/// commands, returning what the start printed.
/// </summary>
public abstract class Life : IDisposable
{
    readonly string folder = Path.Combine(Path.GetTempPath(), "life-tests-" + Guid.NewGuid().ToString("N"));
    readonly TextWriter console = Console.Out;

    protected Life()
    {
        Environment.SetEnvironmentVariable("GAME_DATA_PATH", folder);
        Engine.Errors.Clear();
        Console.SetOut(TextWriter.Null);
        Program.Start();
        Run("press Okay", "press Okay");
    }

    protected static You Player { get { return You.instance; } }

    /// <summary>Runs the commands, one a frame, and returns their output.</summary>
    protected string Run(params string[] commands)
    {
        var output = new StringWriter();
        Console.SetOut(output);
        foreach (var command in commands) Program.Run(command);
        Console.SetOut(TextWriter.Null);
        return output.ToString();
    }

    protected string Age(int years)
    {
        return Run(Enumerable.Repeat("AgeHandler.Age", years).ToArray());
    }

    public void Dispose()
    {
        Console.SetOut(console);
        Assert.Empty(Engine.Errors);
        if (Directory.Exists(folder)) Directory.Delete(folder, true);
    }
}
