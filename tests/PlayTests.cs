/*
 * Plays levels frame by frame through Game.Level, Game.Fresh and Engine.RunFrame, feeding taps and
 * two-finger drags as Touch values, then checks the ball, hole, camera, tutorial, splash music and
 * small behaviours through animator flags, audio sources, positions, the active scene and saved
 * PlayerPrefs. Each test starts from an engine reset and emptied progress, so no test relies on
 * another, and parallel runs are turned off for the whole assembly because the engine state is
 * shared. Finish times are set by moving started into the past against DateTime.UtcNow instead of
 * waiting out real seconds.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class PlayTests {
    [Fact]
    public void AtParTheHoleGlowsWithTheStarSoundThenWinLoadsWithTheBestSaved () {
        LevelManager level = Game.Level ();
        // The clock counts whole seconds, so 3.5 seconds back reads as 3, which is saved below as
        // "0:3".
        level.started = DateTime.UtcNow.AddSeconds (-3.5);
        AudioSource music = GameObject.FindGameObjectWithTag ("BackgroundTune").GetComponent<AudioSource> ();
        Hole hole = Object.FindObjectOfType<Hole> ();

        // The trigger handler is called directly with the ball's collider, so the finish happens
        // in this frame without any physics contact.
        hole.OnTriggerEnter2D (level.PlasmaBall.GetComponent<Collider2D> ());
        Assert.True (level.PlasmaBall.GetComponent<Animator> ().GetBool ("IsTethered"));
        Assert.True (hole.GetComponent<AudioSource> ().isPlaying);
        // This is checked before any frame runs, so the level must stop on the touch itself.
        Assert.False (level.IsLevelRunning);

        Game.Run (1);
        GameObject glow = GameObject.FindGameObjectWithTag ("HoleGlow");
        Assert.True (glow.GetComponent<SpriteRenderer> ().enabled);
        Assert.True (glow.GetComponent<Animator> ().GetBool ("PlayGlow"));
        Assert.True (glow.GetComponents<AudioSource> ()[0].isPlaying);
        // After one second the glow sprite is shown, its first AudioSource plays and the
        // background tune has dropped below full volume.
        Assert.True (music.volume < 1);

        Game.Run (4);
        Assert.Equal ("Win", Engine.ActiveScene);
        // Best times are saved as minutes:seconds with no padding, so 3 seconds is "0:3" and 65
        // seconds is "1:5".
        Assert.Equal ("0:3", PlayerPrefs.GetString ("Lvl_01.Best"));
        Assert.Equal (GameManager.NO, GameManager.Instance.GetLevelData ("Lvl_02").Locked);
        // Five seconds after the finish the Win scene is active, Lvl_02 is unlocked and the tune
        // is back at volume 1.
        Assert.Equal (1, music.volume);
    }

    [Fact]
    public void OverParTheHolePlaysTheSadSound () {
        LevelManager level = Game.Level ();
        // Nine seconds back is over par by the test's name; the glow stays hidden and the second
        // AudioSource plays instead of the first, so the order of GetComponents matters.
        level.started = DateTime.UtcNow.AddSeconds (-9);

        Object.FindObjectOfType<Hole> ().OnTriggerEnter2D (level.PlasmaBall.GetComponent<Collider2D> ());
        Game.Run (1);

        GameObject glow = GameObject.FindGameObjectWithTag ("HoleGlow");
        Assert.False (glow.GetComponent<SpriteRenderer> ().enabled);
        Assert.False (glow.GetComponents<AudioSource> ()[0].isPlaying);
        Assert.True (glow.GetComponents<AudioSource> ()[1].isPlaying);
    }

    [Fact]
    public void SuppressLevelJumpLetsTheBallPass () {
        LevelManager level = Game.Level ();
        Hole hole = Object.FindObjectOfType<Hole> ();
        // With suppressLevelJump set, the touch is ignored: the level keeps running, the scene
        // stays and the best stays the stored zero time "0:0".
        hole.suppressLevelJump = true;

        hole.OnTriggerEnter2D (level.PlasmaBall.GetComponent<Collider2D> ());
        Game.Run (5);

        Assert.True (level.IsLevelRunning);
        Assert.Equal ("Lvl_01", Engine.ActiveScene);
        Assert.Equal ("0:0", PlayerPrefs.GetString ("Lvl_01.Best"));
    }

    [Fact]
    public void ATapOnABarHooksTheBallAndATapAwayOrACancelLetsGo () {
        Player ball = Game.Level ().PlasmaBall;
        Vector3 bar = GameObject.FindGameObjectWithTag ("Bindable").transform.position;
        LineRenderer arm = ball.rightHand.GetComponent<LineRenderer> ();

        // The tap is placed at Program.ScreenPoint of the bar so that it lands on the bar.
        Engine.RunFrame (0.05f, Tap (Program.ScreenPoint (bar), TouchPhase.Began));
        Assert.Equal (bar, ball.tetherHookObject.transform.position);
        Assert.True (ball.GetComponent<SpringJoint2D> ().enabled);
        Assert.True (ball.GetComponent<AudioSource> ().isPlaying);
        Assert.True (ball.GetComponent<Animator> ().GetBool ("IsTethered"));
        Assert.True (arm.enabled && ball.leftHand.GetComponent<LineRenderer> ().enabled);
        // The beam runs from the bar, beside the hook, to the ball, with the hand above its end.
        Vector3 end = new Vector3 (bar.x + 0.4f, bar.y, 10);
        // Both beam ends are moved 0.4 to the right and set to z 10, so a bar at (2, 3) gives a
        // beam start of (2.4, 3, 10) and a hand at (2.4, 3.18, 10).
        Assert.Equal (end, arm.GetPosition (0));
        Assert.Equal (new Vector3 (ball.transform.position.x + 0.4f, ball.transform.position.y, 10), arm.GetPosition (1));
        Assert.Equal (new Vector3 (end.x, end.y + 0.18f, 10), ball.rightHand.transform.position);

        // A tap at (100, 100) keeps the hook, while the next one at (1180, 100) releases it, so
        // where a tap off the bar lands decides whether it lets go.
        Engine.RunFrame (0.05f, Tap (new Vector2 (100, 100), TouchPhase.Began));
        Assert.True (ball.GetComponent<SpringJoint2D> ().enabled);

        Engine.RunFrame (0.05f, Tap (new Vector2 (1180, 100), TouchPhase.Began));
        Assert.False (ball.GetComponent<SpringJoint2D> ().enabled);
        Assert.False (arm.enabled);
        Assert.False (ball.GetComponent<Animator> ().GetBool ("IsTethered"));

        Engine.RunFrame (0.05f, Tap (Program.ScreenPoint (bar), TouchPhase.Began));
        // Began on the bar hooks again, and Canceled in the next frame releases.
        Engine.RunFrame (0.05f, Tap (Program.ScreenPoint (bar), TouchPhase.Canceled));
        Assert.False (ball.GetComponent<SpringJoint2D> ().enabled);

        // Off a bar, the beam ends at the hook itself.
        ball.AttachTether (new Vector2 (10, 10));
        Engine.RunFrame (0.05f);
        Assert.Equal (new Vector3 (10, 10, 10), arm.GetPosition (0));
    }

    [Fact]
    public void ABlackHoleSpinsTheBallAwayToFailAndFinishedDyingReloadsTheLevel () {
        Player ball = Game.Level ("Lvl_03").PlasmaBall;

        // The centre is (0, 2, 0); after half a second the ball's x equals the centre's x and its
        // y scale is under 0.6, so it has been pulled in and shrunk while kinematic.
        ball.BlackHoleKill (new Vector3 (0, 2, 0));
        Assert.True (ball.GetComponent<Rigidbody2D> ().isKinematic);
        Assert.True (ball.GetComponent<Animator> ().GetBool ("IsBlackHoleDying"));
        Game.Run (0.5f);
        Assert.Equal (0, ball.transform.position.x);
        Assert.True (ball.transform.localScale.y < 0.6f);

        // Three and a half seconds after the kill, the Fail scene is active with ShouldFailBasic
        // set.
        Game.Run (3);
        Assert.Equal ("Fail", Engine.ActiveScene);
        PlayerFail fail = Object.FindObjectOfType<PlayerFail> ();
        Assert.True (fail.GetComponent<Animator> ().GetBool ("ShouldFailBasic"));

        // FinishedDying is called by hand, clears ShouldFailBasic and leads back to Lvl_03 within
        // four seconds.
        fail.FinishedDying ();
        Assert.False (fail.GetComponent<Animator> ().GetBool ("ShouldFailBasic"));
        Game.Run (4);
        Assert.Equal ("Lvl_03", Engine.ActiveScene);
    }

    [Fact]
    public void FallingOutOfTheLevelStopsTheCameraAndRestartsTheLevel () {
        LevelManager level = Game.Level ("Lvl_04");
        Remover remover = Object.FindObjectOfType<Remover> ();

        // The hole's collider does not count, so only the ball falling out stops the camera.
        remover.OnTriggerEnter2D (Object.FindObjectOfType<Hole> ().GetComponent<Collider2D> ());
        Assert.True (level.Camera.IsFollowing);

        remover.OnTriggerEnter2D (level.PlasmaBall.GetComponent<Collider2D> ());
        Assert.False (level.Camera.IsFollowing);
        Assert.True (level.PlasmaBall.IsDying);

        Game.Run (3);
        Assert.Equal ("Lvl_04", Engine.ActiveScene);
        // A different LevelManager instance, with a ball that is not dying, shows that the scene
        // was built again and not just reset.
        Assert.NotEqual (level, LevelManager.Instance);
        Assert.False (LevelManager.Instance.PlasmaBall.IsDying);
    }

    [Fact]
    public void TheSwingTutorialShowsOnceHoldingTheClockAndSetsItsFlag () {
        // While the tutorial shows, the pause button is disabled, the level is not running and the
        // text is not empty.
        LevelManager level = Game.Level (showTutorial: true);
        Button pause = Object.FindObjectOfType<Button> ();
        Assert.False (pause.enabled);
        Assert.False (level.IsLevelRunning);
        Assert.NotEmpty (Object.FindObjectOfType<Text> ().text);

        DateTime beforeTheEnd = DateTime.UtcNow;
        Game.Run (8);
        Assert.True (pause.enabled);
        Assert.True (level.IsLevelRunning);
        // beforeTheEnd is taken before the eight seconds run, so started being no earlier means
        // the clock restarts after the tutorial and does not count its time.
        Assert.True (level.started >= beforeTheEnd);
        Assert.Empty (Object.FindObjectOfType<Text> ().text);
        Assert.Equal (GameManager.YES, PlayerPrefs.GetInt ("SawBindTutorial"));

        // The reload starts at once with pause enabled, because SawBindTutorial is now saved as
        // YES.
        GameManager.Instance.ReloadCurrentLevel ();
        Game.Run (2);
        Assert.True (Object.FindObjectOfType<Button> ().enabled);
        Assert.True (LevelManager.Instance.IsLevelRunning);
    }

    [Fact]
    public void TheCameraFollowsTheBallTwoFingersLookAroundAndItFollowsAgain () {
        LevelManager level = Game.Level ();
        Transform camera = level.Camera.transform;
        level.PlasmaBall.transform.position = new Vector3 (1, 1, 0);
        Engine.RunFrame (0.05f);
        // The camera takes the ball's x and y and keeps z at -10.
        Assert.Equal (new Vector3 (1, 1, -10), camera.position);

        Engine.RunFrame (0.05f, Finger (600, 0, TouchPhase.Began), Finger (700, 0, TouchPhase.Began));
        Assert.False (level.Camera.IsFollowing);
        // 100 pixels right moves the camera 100 / 50 units left; past 150 pixels it stops.
        Engine.RunFrame (0.05f, Finger (700, 100, TouchPhase.Moved), Finger (800, 100, TouchPhase.Moved));
        Assert.Equal (new Vector3 (-1, 1, -10), camera.position);
        Engine.RunFrame (0.05f, Finger (900, 200, TouchPhase.Moved), Finger (1000, 200, TouchPhase.Moved));
        // The second drag of 200 pixels would reach x -5, but the total pan is held at 150 pixels,
        // or 3 units, so x stops at 1 - 3 = -2.
        Assert.Equal (new Vector3 (-2, 1, -10), camera.position);

        Engine.RunFrame (0.05f, Finger (900, 0, TouchPhase.Ended), Finger (1000, 0, TouchPhase.Ended));
        Game.Run (0.3f);
        Assert.False (level.Camera.IsFollowing);
        Game.Run (0.3f);
        // Following has not resumed 0.3 seconds after the fingers lift but has by 0.6 seconds,
        // when the camera is back on the ball.
        Assert.Equal (new Vector3 (1, 1, -10), camera.position);
    }

    [Fact]
    public void TheSplashFadesToItsLevelAndTheMusicStaysSingleUntilBuildIndexFive () {
        Game.Fresh ();
        SceneManager.LoadScene ("Splash");
        Engine.RunFrame (0.05f);
        MainTune music = MainTune.instance;

        SceneManager.LoadScene ("LevelSelect");
        Engine.RunFrame (0.05f);
        SceneManager.LoadScene ("Splash");
        Game.Run (1.5f);
        Assert.Equal ("Splash", Engine.ActiveScene);
        // Returning to Splash from LevelSelect leaves one MainTune, the first one, so a second
        // copy is not kept.
        Assert.Equal (music, Assert.Single (Object.FindObjectsOfType<MainTune> ()));

        Game.Run (2);
        Assert.Equal ("Lvl_01", Engine.ActiveScene);
        // By 3.5 seconds the splash has faded into Lvl_01, and no MainTune is left, which the test
        // name ties to build index five.
        Assert.Empty (Object.FindObjectsOfType<MainTune> ());
    }

    [Fact]
    public void TheBallFacesTheWayItMoves () {
        Player ball = Game.Level ().PlasmaBall;

        ball.transform.position += new Vector3 (1, 0, 0);
        Engine.RunFrame (0.05f);
        // Moving right gives an x scale of -1, and moving left gives 1.
        Assert.Equal (-1, ball.transform.localScale.x);

        ball.transform.position -= new Vector3 (2, 0, 0);
        Engine.RunFrame (0.05f);
        Assert.Equal (1, ball.transform.localScale.x);
    }

    [Fact]
    public void SmallBehavioursCheerTheBallOnlyLookAtTheTargetPickInsultsAndFindSprites () {
        Player ball = Game.Level ().PlasmaBall;
        MakeHappy happy = new GameObject ("Cheer").AddComponent<MakeHappy> ();
        happy.OnTriggerEnter2D (Object.FindObjectOfType<Hole> ().GetComponent<Collider2D> ());
        // The hole's collider leaves IsTethered unset, and only the ball's collider sets it.
        Assert.False (ball.GetComponent<Animator> ().GetBool ("IsTethered"));
        happy.OnTriggerEnter2D (ball.GetComponent<Collider2D> ());
        Assert.True (ball.GetComponent<Animator> ().GetBool ("IsTethered"));

        LookAtPlayer eye = new GameObject ("Eye").AddComponent<LookAtPlayer> ();
        eye.targetObject = ball.gameObject;
        eye.transform.position = ball.transform.position + new Vector3 (1, -1, 0);
        Engine.RunFrame (0.05f);
        // The ball lies at (-1, 1) from the eye; the test expects a z angle of 45 degrees, to
        // three decimal places, as read through eulerAngles in the range 0 to 360.
        Assert.Equal (45, eye.transform.rotation.eulerAngles.z, 3);

        GameManager game = GameManager.Instance;
        // A thousand draws are reduced to their distinct values, so each expected insult only has
        // to come up once.
        string[] insults = Enumerable.Range (0, 1000).Select (i => game.GetRandomInsult ()).Distinct ().ToArray ();
        Assert.Contains ("Disappointing", insults);
        Assert.Contains ("Heartbreaking", insults);
        Assert.Equal ("Placeholder", game.LoadSprite ("Placeholder").name);
    }

    private static Touch Tap (Vector2 position, TouchPhase phase) {
        // deltaPosition is left at zero, so a tap never counts as a drag.
        return new Touch { position = position, phase = phase };
    }

    private static Touch Finger (float x, float moved, TouchPhase phase) {
        // Every finger sits at y 300 and reports its horizontal move through deltaPosition.x.
        return new Touch { position = new Vector2 (x, 300), deltaPosition = new Vector2 (moved, 0), phase = phase };
    }
}
