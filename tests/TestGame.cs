using System;
using System.IO;
using UnityEngine;
using Xunit;

// the game keeps static state, as one Unity process does: tests run one at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]
[assembly: TestGame.RemoveDataDir]

// A fresh start for each test: its own save folder, the engine reset, the start program's tables and Splash.
public static class TestGame
{
    static string dataDir;

    // the test's save folder goes when the test ends
    public class RemoveDataDirAttribute : Xunit.Sdk.BeforeAfterTestAttribute
    {
        public override void After(System.Reflection.MethodInfo test)
        {
            RemoveDataDir();
        }
    }

    static void RemoveDataDir()
    {
        if (dataDir != null && Directory.Exists(dataDir)) Directory.Delete(dataDir, true);
        dataDir = null;
    }

    // prefs: PlayerPrefs to hold before the game starts (a saved game); notify: the launch intent
    public static void Boot(Action prefs = null, string notify = null, float seconds = 3)
    {
        // Drops a folder left by an earlier Boot in the same test, since the attribute only
        // removes the last one.
        RemoveDataDir();
        dataDir = Directory.CreateTempSubdirectory().FullName;
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", dataDir);
        // A null notify removes the variable, so one test's launch intent never reaches the next.
        Environment.SetEnvironmentVariable("GAME_LAUNCH_NOTIFY", notify);
        Host.Reset();
        if (prefs != null)
        {
            // Saved after the reset and before the start program runs, so the game starts from
            // them.
            prefs();
            PlayerPrefs.Save();
        }
        Commands.Boot();
        Commands.Run("wait " + seconds);
    }

    // what the game printed (its log, reports, toasts) while act ran
    public static string Said(Action act)
    {
        var old = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        // Restored even when act throws, so later output isn't captured here.
        try { act(); } finally { Console.SetOut(old); }
        return log.ToString();
    }
}
