using System;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The host: starts the splash and plays Lvl_01 as a player would, one frame each 1/30 s of real
/// time (the level clock runs on the wall clock), and prints what happens and what is saved.
/// </summary>
public static class Program {
    private const float FrameTime = 1 / 30f;
    private static string shownScene;

    public static void Main () {
        Scenes.Register ();
        Console.WriteLine ("Progress at launch: " + Progress ());

        SceneManager.LoadScene ("Splash");
        PlayUntil (() => Engine.ActiveScene == "Lvl_01");
        // The level was built at the end of the last frame, and scripts get Start only on the
        // frame after they are added, so this extra frame lets them start before the pause button
        // is read.
        Frame ();
        if (!UnityEngine.Object.FindObjectOfType<Button> ().enabled)
            Console.WriteLine ("The swing tutorial plays; the clock waits for it.");
        PlayUntil (() => LevelManager.Instance.IsLevelRunning);

        // The bar's world position is turned into a screen pixel so that the camera ray of the tap
        // passes through the bar's 3D collider.
        Tap (ScreenPoint (GameObject.FindGameObjectWithTag ("Bindable").transform.position), "Tap on a bar");
        Play (1);
        Tap (new Vector2 (Screen.width - 100, 100), "Tap away from the bars");

        Player ball = LevelManager.Instance.PlasmaBall;
        Hole hole = UnityEngine.Object.FindObjectOfType<Hole> ();
        Console.WriteLine ("The ball rolls to the hole.");
        // Each frame the ball moves 6 × 1/30 = 0.2 units toward the hole, until a 0.25 radius
        // circle at its centre overlaps the hole's box collider.
        while (!Physics2D.OverlapCircleAll (ball.transform.position, 0.25f).Contains (hole.GetComponent<Collider2D> ())) {
            ball.transform.position = Vector2.MoveTowards (ball.transform.position, hole.transform.position, 6 * FrameTime);
            Frame ();
        }
        hole.OnTriggerEnter2D (ball.GetComponent<Collider2D> ());
        // In the format string the colon is escaped, so 65 seconds prints as 1:05.
        Console.WriteLine ("In the hole: run time " + LevelManager.Instance.RunningTime.ToString (@"m\:ss") + " against par " + LevelManager.Instance.getPar ().ToString (@"m\:ss"));

        Play (1);
        bool star = GameObject.FindGameObjectWithTag ("HoleGlow").GetComponent<SpriteRenderer> ().enabled;
        Console.WriteLine (star ? "Par made: the glow and the star sound." : "Over par: the sad sound.");
        PlayUntil (() => Engine.ActiveScene == "Win");
        Console.WriteLine ("Saved: " + Progress ());
    }

    /// <summary>
    /// The screen pixel at a world point, through the main camera.
    /// </summary>
    public static Vector2 ScreenPoint (Vector3 world) {
        Camera camera = Camera.main;
        // The view is 2 × orthographicSize units tall, so with 720 pixels and size 5 one unit is
        // 72 pixels, and a point 1 unit right of the camera lands at pixel x 640 + 72 = 712.
        float pixelsPerUnit = Screen.height / (camera.orthographicSize * 2);
        return new Vector2 (Screen.width / 2f + (world.x - camera.transform.position.x) * pixelsPerUnit,
            Screen.height / 2f + (world.y - camera.transform.position.y) * pixelsPerUnit);
    }

    private static string Progress () {
        bool unlocked = GameManager.Instance.GetLevelData ("Lvl_02").Locked == GameManager.NO;
        return "current level " + GameManager.Instance.CurrentLevel () + ", Lvl_01 best " + PlayerPrefs.GetString ("Lvl_01.Best")
            + ", Lvl_02 " + (unlocked ? "unlocked" : "locked");
    }

    private static void Tap (Vector2 pixel, string what) {
        // The touch is passed for this one frame only; the next Frame passes none, so the finger
        // vanishes without an Ended phase.
        Frame (new Touch { position = pixel, phase = TouchPhase.Began });
        Player ball = LevelManager.Instance.PlasmaBall;
        Console.WriteLine (what + " at pixel " + pixel + ": tethered " + ball.GetComponent<SpringJoint2D> ().enabled
            + ", arms shown " + ball.rightHand.GetComponent<LineRenderer> ().enabled + ", hook at " + ball.tetherHookObject.transform.position);
    }

    private static void Play (float seconds) {
        // About 30 frames per second of play; float rounding in the running sum can add one frame.
        for (float time = 0; time < seconds; time += FrameTime)
            Frame ();
    }

    private static void PlayUntil (Func<bool> done) {
        for (int frame = 0; !done (); frame++) {
            // 60 / FrameTime is 1800 frames, a minute of play.
            if (frame > 60 / FrameTime)
                throw new TimeoutException ("Nothing happened for a minute of play.");
            Frame ();
        }
    }

    private static void Frame (params Touch[] touches) {
        Engine.RunFrame (FrameTime, touches);
        // (int) of 33.33 ms gives 33 ms of sleep, so the frame's work and the sleep together make
        // up each frame's real time.
        Thread.Sleep ((int) (FrameTime * 1000));

        // shownScene starts null, so the first scene is printed too, and after that each change is
        // printed once.
        if (Engine.ActiveScene != shownScene)
            Console.WriteLine ("Scene loaded: " + (shownScene = Engine.ActiveScene));
    }
}
