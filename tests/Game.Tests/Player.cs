using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Runs the game's player (Game.dll) as its own process on a data folder, with commands on standard input.</summary>
public sealed class Player : IDisposable
{
    public readonly string DataDir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

    public Player() { Directory.CreateDirectory(DataDir); }
    public void Dispose() { try { Directory.Delete(DataDir, true); } catch (IOException) { } }

    /// <summary>Starts the scene, feeds the commands, and returns what the program printed.</summary>
    public string Run(string scene, params string[] commands)
    {
        var info = new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, "Game.dll") + "\" " + scene)
        {
            RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true, UseShellExecute = false,
        };
        info.Environment["GAME_DATA_DIR"] = DataDir;
        using (Process p = Process.Start(info))
        {
            var err = p.StandardError.ReadToEndAsync();
            var output = p.StandardOutput.ReadToEndAsync();
            p.StandardInput.Write(string.Join("\n", commands) + "\n");
            p.StandardInput.Close();
            if (!p.WaitForExit(240000)) { p.Kill(true); throw new TimeoutException("the player did not finish"); }
            return output.Result + err.Result;
        }
    }

    /// <summary>The values after "=> " that `call` printed, in order.</summary>
    public static List<string> Results(string output)
    {
        return output.Split('\n').Where(l => l.StartsWith("=> ")).Select(l => l.Substring(3).TrimEnd('\r')).ToList();
    }

    /// <summary>The text shown by the last `show` for a path ending in this name.</summary>
    public static string Shown(string output, string pathEnd)
    {
        string line = output.Split('\n').LastOrDefault(l => l.Contains(pathEnd + ": "));
        return line?.Substring(line.IndexOf(pathEnd + ": ") + pathEnd.Length + 2).TrimEnd('\r');
    }

    /// <summary>Every text shown for a path ending in this name, in order.</summary>
    public static List<string> AllShown(string output, string pathEnd)
    {
        return output.Split('\n').Where(l => l.Contains(pathEnd + ": ")).Select(l => l.Substring(l.IndexOf(pathEnd + ": ") + pathEnd.Length + 2).TrimEnd('\r')).ToList();
    }

    /// <summary>No exception was logged by the engine or the player.</summary>
    public static void NoErrors(string output)
    {
        var bad = output.Split('\n').Where(l => l.Contains("Exception") || l.StartsWith("error:")).ToList();
        Assert.True(bad.Count == 0, string.Join("\n", bad.Take(10)));
    }
}
