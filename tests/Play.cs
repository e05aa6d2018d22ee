using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>One run of the game through the example's interpreter, with its own PlayerPrefs file.</summary>
public sealed class Play : IDisposable
{
    public readonly StringWriter Out = new StringWriter();
    public readonly StringWriter Err = new StringWriter();
    public readonly string Prefs;
    Host host;

    public Play(string scene = "Main", string prefs = null)
    {
        Prefs = prefs ?? Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".txt");
        Start(scene);
    }

    /// <summary>Quits and starts again from the scene, as a player reopening the game.</summary>
    public void Start(string scene = "Main")
    {
        if (host != null && !host.Quit) host.Execute("quit");
        Environment.SetEnvironmentVariable("PLAYERPREFS", Prefs);
        host = new Host(Out, Err);
        host.Start(scene);
    }

    /// <summary>Runs the commands and returns what they printed.</summary>
    public string Run(params string[] lines)
    {
        int from = Out.GetStringBuilder().Length;
        foreach (string line in lines) host.Execute(line);
        return Out.ToString().Substring(from);
    }

    public string Show() { return Run("show"); }

    /// <summary>The text shown at a path, as `show` prints it, once the commands have run.</summary>
    public string Text(string path, params string[] commands)
    {
        Run(commands);
        string line = Show().Split('\n').FirstOrDefault(l => l.StartsWith(path + ": "));
        return line == null ? null : line.Substring(path.Length + 2).TrimEnd('\r');
    }

    /// <summary>Saved values ("Key=value", or "Key" for 1): currencies and values that are not whole
    /// numbers are saved as text, the rest as numbers.</summary>
    public static void Save(params string[] values)
    {
        int n;
        foreach (string[] kv in values.Select(v => (v + "=1").Split('=')))
            if (kv[0].StartsWith("Currency") || !int.TryParse(kv[1], out n)) PlayerPrefs.SetString(kv[0], kv[1]);
            else PlayerPrefs.SetInt(kv[0], n);
    }

    public double Currency(string id) { string v = PlayerPrefs.GetString("Currency" + id + "Amount"); return v == "" ? 0 : double.Parse(v, CultureInfo.InvariantCulture); }

    /// <summary>A first run past the intro: the tutorial read and the announcement closed.</summary>
    public Play Begin()
    {
        Run("wait 12", "press ConversationManager UpdateTutorial", "press ConversationManager UpdateTutorial", "wait 1", "key Escape");
        return this;
    }

    /// <summary>Taps the active building, one tap every few frames.</summary>
    public void Tap(int times)
    {
        for (int i = 0; i < times; i++) Run("press BuildingManager TapActiveBuilding true", "wait 0.04");
    }

    public void Dispose()
    {
        if (!host.Quit) host.Execute("quit");
        File.Delete(Prefs);
    }
}

/// <summary>Draws min, min + 1, ... in turn, so that as many draws as values take each value once.</summary>
public sealed class Cycle : System.Random
{
    int n;
    public override int Next(int min, int max) { return min + n++ % (max - min); }
}
