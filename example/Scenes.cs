/*
 * Registers each scene name with a build index and a builder that the engine runs when that scene
 * loads. Splash, LevelSelect, Fail and Win take fixed indexes, and the levels named by
 * LevelInfo.AllLevels follow in order. Level builds the playfield, and Arm, Bar and Tagged make
 * named, tagged and placed objects for it.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The scenes that the game loads, each with its build index. A builder makes, from the game's
/// own classes, the objects that the scene file holds in Unity: only those that the scripts look
/// up or are wired to. One level layout serves Lvl_01 to Lvl_30 and Fin.
/// </summary>
public static class Scenes {
    public static void Register () {
        Engine.AddScene ("Splash", 0, Splash);
        // An empty builder still matters: loading the scene destroys every object not kept across
        // loads and adds nothing.
        Engine.AddScene ("LevelSelect", 1, () => { });
        Engine.AddScene ("Fail", 2, Fail);
        Engine.AddScene ("Win", 3, () => { });

        // Level indexes count up from 5 in the order AllLevels yields them, so the first level
        // gets 5.
        int buildIndex = 5;
        foreach (LevelData level in LevelInfo.AllLevels ())
            Engine.AddScene (level.Name, buildIndex++, Level);
    }

    private static void Splash () {
        GameObject music = new GameObject ("MainTune");
        // The AudioSource exists and is playing before MainTune is added, so MainTune's Awake,
        // which runs inside AddComponent, can already see it.
        music.AddComponent<AudioSource> ().Play ();
        music.AddComponent<MainTune> ();

        // levelToLoad is set after LoadLevel's Awake has run but before its Start, which comes on
        // the next frame.
        new GameObject ("Splash").AddComponent<LoadLevel> ().levelToLoad = "Lvl_01";
    }

    private static void Fail () {
        GameObject fail = new GameObject ("PlayerFail");
        fail.AddComponent<Animator> ();
        fail.AddComponent<PlayerFail> ();
    }

    /// <summary>
    /// Objects come in the order that their scripts' Awake needs: the music before LevelManager,
    /// the ball before OnTouchDown and Remover.
    /// </summary>
    private static void Level () {
        GameObject music = Tagged ("BackgroundTune", "BackgroundTune", Vector3.zero);
        // The AudioSource must come before BackgroundTune, whose Awake fetches it; the other way
        // round its field would stay null and LowerVolume would throw.
        music.AddComponent<AudioSource> ().Play ();
        music.AddComponent<BackgroundTune> ();

        new GameObject ("LevelManager").AddComponent<LevelManager> ();

        // The tag MainCamera is what Camera.main looks for. At z = -10 the camera sits in front of
        // the level, which lies at z = 0.
        GameObject camera = Tagged ("Main Camera", "MainCamera", new Vector3 (0, 0, -10));
        camera.AddComponent<Camera> ();
        camera.AddComponent<CameraController> ();
        camera.AddComponent<TwoFingerPeak> ();

        GameObject ball = Tagged ("Ball", "Player", new Vector3 (-3, 2, 0));
        // The body, joint, sound, animator and 0.5 × 0.5 collider are all in place before Player
        // is added, so its Awake can find any of them.
        ball.AddComponent<Rigidbody2D> ();
        ball.AddComponent<SpringJoint2D> ();
        ball.AddComponent<AudioSource> ();
        ball.AddComponent<Animator> ();
        ball.AddComponent<Collider2D> ().size = new Vector2 (0.5f, 0.5f);
        Player player = ball.AddComponent<Player> ();
        // The hook and both arms are assigned after Player's Awake has run but before its Start.
        player.tetherHookObject = new GameObject ("TetherHook");
        // Both arms aim at the same hook object, one 0.4 units to each side of the ball's centre.
        player.rightHand = Arm ("RightHand", player.tetherHookObject, 0.4f);
        player.leftHand = Arm ("LeftHand", player.tetherHookObject, -0.4f);

        Bar (new Vector3 (-1.45f, 4.73f, 0));
        Bar (new Vector3 (3.2f, 4.5f, 0));

        // The hole stays untagged; it is found by its Hole type.
        GameObject hole = Tagged ("Hole", "Untagged", new Vector3 (6, -2, 0));
        hole.AddComponent<SpriteRenderer> ();
        hole.AddComponent<AudioSource> ();
        hole.AddComponent<Collider2D> ();
        hole.AddComponent<Hole> ();

        // The glow sits on the hole with its renderer off; Program reads that renderer's enabled
        // flag to tell whether par was made.
        GameObject glow = Tagged ("HoleGlow", "HoleGlow", hole.transform.position);
        glow.AddComponent<SpriteRenderer> ().enabled = false;
        glow.AddComponent<Animator> ();
        glow.AddComponent<AudioSource> ();
        glow.AddComponent<AudioSource> ();

        new GameObject ("TouchInput").AddComponent<OnTouchDown> ();

        GameObject remover = Tagged ("Remover", "Untagged", new Vector3 (0, -12, 0));
        // A 100 unit wide strip 12 units below the origin, under the level.
        remover.AddComponent<Collider2D> ().size = new Vector2 (100, 1);
        remover.AddComponent<Remover> ();

        // The tutorial's text, background and pause button are wired after its Awake but before
        // its Start.
        GameObject hand = Tagged ("TutorialHand", "Untagged", Vector3.zero);
        hand.AddComponent<SpriteRenderer> ().enabled = false;
        hand.AddComponent<Animator> ();
        TutorialSwing tutorial = hand.AddComponent<TutorialSwing> ();
        tutorial.tutorialText = new GameObject ("TutorialText").AddComponent<Text> ();
        tutorial.tutorialBackground = new GameObject ("TutorialBackground").AddComponent<Image> ();
        tutorial.pauseButton = new GameObject ("PauseButton").AddComponent<Button> ();
    }

    private static TetherRay Arm (string name, GameObject hook, float offset) {
        GameObject arm = new GameObject (name);
        arm.AddComponent<SpriteRenderer> ();
        TetherRay ray = arm.AddComponent<TetherRay> ();
        ray.target = hook;
        ray.armOffsetFromBallCenter = offset;
        return ray;
    }

    private static void Bar (Vector3 position) {
        GameObject bar = Tagged ("Bar", "Bindable", position);
        // The 3D box is what a tap's ray hits: from the camera at z = -10 along +z it enters the
        // box, which spans z -0.5 to 0.5, at distance 9.5. The 2D box is the bar's Collider2D.
        bar.AddComponent<Collider> ().size = new Vector3 (2, 0.3f, 1);
        bar.AddComponent<Collider2D> ().size = new Vector2 (2, 0.3f);
        bar.AddComponent<Bindable> ();
    }

    /// <summary>
    /// Sets the name, the tag and the position, in that order, before any component is added, so
    /// the Awake of every later component already sees them.
    /// </summary>
    private static GameObject Tagged (string name, string tag, Vector3 position) {
        GameObject gameObject = new GameObject (name);
        gameObject.tag = tag;
        gameObject.transform.position = position;
        return gameObject;
    }
}
