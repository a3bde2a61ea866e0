using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine's state is global, so the tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Starts each test as a new install would, with progress kept in a file of its own.
/// </summary>
static class Game {
    static Game () {
        Environment.SetEnvironmentVariable ("PLAYERPREFS_PATH", Path.Combine (Path.GetTempPath (), "playerprefs-tests.json"));
    }

    public static GameManager Fresh () {
        Engine.Reset ();
        PlayerPrefs.DeleteAll ();
        Scenes.Register ();
        Relaunch ();
        return GameManager.Instance;
    }

    /// <summary>
    /// A fresh install that has loaded a level through GameManager and started it, with the swing
    /// tutorial already seen unless asked for.
    /// </summary>
    public static LevelManager Level (string name = "Lvl_01", bool showTutorial = false) {
        GameManager game = Fresh ();
        if (!showTutorial)
            PlayerPrefs.SetInt ("SawBindTutorial", GameManager.YES);
        game.LoadLevel (name);
        Run (2);
        return LevelManager.Instance;
    }

    /// <summary>
    /// Forgets the GameManager, as a new run of the program would; the saved progress stays.
    /// </summary>
    public static void Relaunch () {
        typeof (GameManager).GetField ("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue (null, null);
    }

    public static void Run (float seconds, float frame = 0.05f) {
        for (float time = 0; time < seconds; time += frame)
            Engine.RunFrame (frame);
    }
}
