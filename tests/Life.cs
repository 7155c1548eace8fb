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
        // Each test class lives the same life on every run, so a rare outcome cannot make it flaky.
        UnityEngine.Random.InitState(GetType().Name.Sum(c => c));
        Program.Start();
        Run("press Okay", "press Okay");
        // The life goes on in a country with no natural disasters, so no test is cut short by one.
        Player.CountryLivingIn = CountryHandler.instance.country.Find(c => !c.hasFloods && !c.hasEarthquakes && !c.hasMudslides && !c.hasStorms && !c.hasTornadoes);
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

    /// <summary>Puts the player in a job at the first company, as a successful application does.</summary>
    protected static void GiveJob(string title, int salary)
    {
        Player.currentJob = new JobsHandler.Job { jobTitle = title, annualSalary = salary, company = JobsHandler.instance.companies[0] };
        Player.jobHistory.Add(Player.currentJob);
        Player.unemployed = false;
    }

    /// <summary>What the start prints for a value, e.g. "You.bankBalance".</summary>
    protected string Print(string path)
    {
        return Run(path).Split('\n', 2)[1].Trim();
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
