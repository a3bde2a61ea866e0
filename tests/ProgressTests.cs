/*
 * Checks saved progress and level flow through GameManager and LevelManager: the level data
 * written on first launch, best times and points across finishes and relaunches, unlocking of the
 * next level, loading only known levels, the fade between scenes, and the level clock through
 * pauses and pickups. Every test begins with Game.Fresh, so PlayerPrefs start empty. StartedLevel
 * builds a bare LevelManager on a new GameObject instead of loading a level scene.
 */
using System;
using System.Threading;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class ProgressTests {
    [Fact]
    public void FirstLaunchWritesTheDefaultsAndARelaunchKeepsTheProgress () {
        GameManager game = Game.Fresh ();

        Assert.Equal ("Lvl_01", game.CurrentLevel ());
        foreach (LevelData level in LevelInfo.AllLevels ()) {
            LevelData stored = game.GetLevelData (level.Name);
            Assert.Equal (level.DisplayName, stored.DisplayName);
            Assert.Equal (level.Par, stored.Par);
            // Only Lvl_01 starts unlocked, and a null NextLevel is stored as an empty string.
            Assert.Equal (level.Name == "Lvl_01" ? GameManager.NO : GameManager.YES, stored.Locked);
            Assert.Equal (level.NextLevel ?? "", stored.NextLevel);
        }

        game.FinishedLevel ("Lvl_01", new TimeSpan (0, 0, 4), 0);
        // Dropping the GameManager means the best time and unlock read next must come from
        // PlayerPrefs.
        Game.Relaunch ();

        Assert.Equal ("0:4", PlayerPrefs.GetString ("Lvl_01.Best"));
        Assert.Equal (GameManager.NO, GameManager.Instance.GetLevelData ("Lvl_02").Locked);
    }

    [Fact]
    public void AFinishSetsKeepsAndBeatsTheBestAndUnlocksTheNextLevel () {
        GameManager game = Game.Fresh ();

        game.FinishedLevel ("Lvl_02", new TimeSpan (0, 1, 5), 3);
        // One minute and five seconds saves as "1:5".
        Assert.Equal ("1:5", PlayerPrefs.GetString ("Lvl_02.Best"));
        Assert.Equal (3, game.GetLevelData ("Lvl_02").Points);
        Assert.Equal (GameManager.NO, game.GetLevelData ("Lvl_03").Locked);

        game.FinishedLevel ("Lvl_02", new TimeSpan (0, 1, 9), 0);
        // A slower 1:09 leaves the best at "1:5", while the faster 7 seconds replaces it.
        Assert.Equal ("1:5", PlayerPrefs.GetString ("Lvl_02.Best"));

        game.FinishedLevel ("Lvl_02", new TimeSpan (0, 0, 7), 0);
        Assert.Equal (new TimeSpan (0, 0, 7), game.GetLevelData ("Lvl_02").Best);
    }

    [Fact]
    public void AFinishOfAnUnknownLevelChangesNothing () {
        GameManager game = Game.Fresh ();

        game.FinishedLevel ("Lvl_99", new TimeSpan (0, 0, 3), 0);

        // An unknown name writes no keys, sets no best time and unlocks nothing.
        Assert.False (PlayerPrefs.HasKey ("Lvl_99.Name"));
        Assert.All (LevelInfo.AllLevels (), level => Assert.Equal (GameManager.ZERO_TIMESPAN, game.GetLevelData (level.Name).Best));
        Assert.Equal (GameManager.YES, game.GetLevelData ("Lvl_02").Locked);
    }

    [Fact]
    public void LoadLevelMovesOnlyToAKnownLevelAndFadesToItsScene () {
        GameManager game = Game.Fresh ();

        game.LoadLevel ("Lvl_99");
        Game.Run (3);
        Assert.Equal ("Lvl_01", game.CurrentLevel ());
        // The unknown name is refused: the current level stays Lvl_01 and no scene loads, so
        // ActiveScene stays null after the reset.
        Assert.Null (Engine.ActiveScene);

        game.LoadLevel ("Lvl_07");
        // The current level changes at the call, before the fade has loaded the scene.
        Assert.Equal ("Lvl_07", game.CurrentLevelData ().Name);
        Game.Run (3);
        Assert.Equal ("Lvl_07", Engine.ActiveScene);
    }

    [Fact]
    public void AFadeCoversTheScreenLoadsTheSceneFadesBackAndGoesAway () {
        Game.Fresh ().LoadSceneWithFade ("Fail", new Color (0.15f, 0.19f, 0.24f), 4);

        float lastAlpha = -1;
        for (int frame = 0; Engine.ActiveScene == null; frame++) {
            Assert.True (frame < 30, "the scene should load within 1.5 s at damp 4");
            Engine.RunFrame (0.05f);
            // At damp 4 the alpha rises every frame while the colour's green stays 0.19; the scene
            // must load within 30 frames and above alpha 0.8, then fade under 0.1 and remove the
            // Fader.
            Assert.True (GUI.color.a > lastAlpha);
            Assert.Equal (0.19f, GUI.color.g);
            lastAlpha = GUI.color.a;
        }
        Assert.True (lastAlpha > 0.8f);
        Assert.NotNull (Object.FindObjectOfType<Fader> ());

        Game.Run (2);
        Assert.True (GUI.color.a < 0.1f);
        Assert.Null (Object.FindObjectOfType<Fader> ());
        Assert.Equal ("Fail", Engine.ActiveScene);
    }

    [Fact]
    public void TheClockCountsWholeSecondsAndNotThePauses () {
        LevelManager level = StartedLevel ();
        level.started = DateTime.UtcNow.AddSeconds (-3.5);
        Assert.Equal (TimeSpan.FromSeconds (3), level.RunningTime);

        level.TogglePause ();
        level.OnApplicationPause (true);
        level.OnApplicationPause (false);
        Assert.Equal (0, Time.timeScale);
        // The clock runs on real time, so a real sleep is needed to show that paused time is not
        // counted; app pause and resume while paused keep timeScale at 0.
        Thread.Sleep (1100);
        Assert.Equal (TimeSpan.FromSeconds (3), level.RunningTime);

        level.TogglePause ();
        Assert.Equal (1, Time.timeScale);
        Assert.Equal (TimeSpan.FromSeconds (3), level.RunningTime);
    }

    [Fact]
    public void PickupSecondsAreRemovedOnlyWhenTheTimeAllows () {
        LevelManager level = StartedLevel ();
        level.started = DateTime.UtcNow.AddSeconds (-3.5);

        level.RemoveSeconds (2);
        // Removing 2 from 3 seconds leaves 1; a second removal would go below zero, and the test
        // expects the time to stay at 1.
        Assert.Equal (TimeSpan.FromSeconds (1), level.RunningTime);

        level.RemoveSeconds (2);
        Assert.Equal (TimeSpan.FromSeconds (1), level.RunningTime);
    }

    private static LevelManager StartedLevel () {
        Game.Fresh ();
        LevelManager level = new GameObject ("Level").AddComponent<LevelManager> ();
        // One frame lets the new LevelManager start before the test sets its clock.
        Engine.RunFrame (0.05f);
        return level;
    }
}
