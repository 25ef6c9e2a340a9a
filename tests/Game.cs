// One run of the game for a test: the host's start in a data folder of its own, the host's commands,
// and what the host prints. The tests run one at a time, since the game's state is static.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.Purchasing;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

sealed class Game : IDisposable
{
    readonly StringWriter output = new StringWriter();
    readonly TextWriter console = Console.Out;
    readonly string folder = Path.Combine(Path.GetTempPath(), "game-" + Guid.NewGuid());

    public Game()
    {
        Console.SetOut(output);
        Host.Start(folder);
    }

    public string DataFolder => folder;

    /// <summary>Runs the command lines and returns what they printed.</summary>
    public string Run(params string[] lines)
    {
        int start = output.GetStringBuilder().Length;
        foreach (var line in lines)
            Host.Run(line);
        return output.ToString().Substring(start);
    }

    /// <summary>Splash passed: the home screen is up.</summary>
    public Game Home()
    {
        Run("wait 13");
        return this;
    }

    /// <summary>The screen as `show` prints it: each object's name, with what it shows.</summary>
    public Dictionary<string, string> Screen()
    {
        var screen = new Dictionary<string, string>();
        foreach (var line in Run("show").Split('\n', StringSplitOptions.RemoveEmptyEntries))
        {
            var parts = line.Split(": ", 2);
            screen.TryAdd(parts[0].StartsWith("scene ") ? "scene" : parts[0], parts.Length > 1 ? parts[1] : parts[0].Substring(6));
        }
        return screen;
    }

    /// <summary>The store completes the upgrade's purchase: only a test can make it do that.</summary>
    public void Buy() =>
        IAP_Manager._instance.ProcessPurchase(new PurchaseEventArgs(new Product(IAP_Manager.kProductIDConsumable[0])));

    /// <summary>The host stops, saving the prefs, and starts again on the same data folder.</summary>
    public void Restart()
    {
        Host.Stop();
        Host.Start(folder);
    }

    public void Dispose()
    {
        Host.Stop();
        Console.SetOut(console);
        Directory.Delete(folder, true);
    }
}
