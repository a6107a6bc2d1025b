using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the example's game scene through typed commands, as a person would.</summary>
static class Play
{
    public static void FreshPrefs() =>
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json"));

    /// <summary>Loads the game scene with empty PlayerPrefs and no language chosen, then picks English.</summary>
    public static void Game(bool chooseEnglish = true)
    {
        FreshPrefs();
        LanguageConfig.SelectedLanguages = Languages.BR;
        LanguageConfig.selectionConfirm = false;
        Program.Start(1);
        if (chooseEnglish) Do("wait 1.4", "click EN");
    }

    /// <summary>From the language choice to the first client's option buttons.</summary>
    public static void ToOptions() => Do("wait 3", "click Card(Clone) 1", "wait 1.5");

    public static void Do(params string[] lines)
    {
        foreach (var line in lines) Program.Command(line);
    }

    public static GameObject Find(string name, int n = 1) => Program.Find(name, n);

    public static T Get<T>(string name, int n = 1) => Find(name, n).GetComponent<T>();

    /// <summary>What the game wrote to the log while the commands ran.</summary>
    public static string Log(Action action)
    {
        var log = new StringWriter();
        var console = Console.Out;
        Console.SetOut(log);
        try { action(); }
        finally { Console.SetOut(console); }
        return log.ToString();
    }

    public static string Log(params string[] lines) => Log(() => Do(lines));
}
