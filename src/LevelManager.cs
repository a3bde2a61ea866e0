/*
 * Runs the clock, points and pause state of one level scene and exposes itself through a static
 * Instance set in Awake. The clock is kept as DateTime stamps rather than counted per frame.
 * started moves forward by the length of each pause, and finished freezes the reading once the
 * clock stops. RunningTime reads these stamps in whole seconds. ItsInTheHole passes the raw
 * elapsed time and the points to GameManager.FinishedLevel and loads the Win scene, while
 * PlayerDied fades to the Fail scene. Pausing sets Time.timeScale to 0 and stops the clock;
 * resuming does the reverse unless a toggled pause is still on.
 */
using System;
using UnityEngine;

public class LevelManager : MonoBehaviour {
    /// <summary>
    /// True while the clock counts; RunningTime reads the live time only then.
    /// </summary>
    public bool IsLevelRunning;

    private int collectedPoints;

    /// <summary>
    /// Moved later by StartTheClock and RemoveSeconds, so once either has run it is no longer the
    /// real start time.
    /// </summary>
    public DateTime started;
    private DateTime finished;
    /// <summary>
    /// Time the clock last stopped; StartTheClock uses it to measure the pause.
    /// </summary>
    private DateTime paused;
    private bool IsTogglePaused;

    private BackgroundTune backgroundTuneObj;

    public static LevelManager Instance { get; private set; }

    public Player PlasmaBall { get; private set; }

    public CameraController Camera { get; private set; }

    public TimeSpan RunningTime {
        get {
            TimeSpan runTimePlaySpan;

            if (IsLevelRunning)
                runTimePlaySpan = DateTime.UtcNow - started;
            else
                runTimePlaySpan = finished - started;

            // A negative span reads as zero.
            if(runTimePlaySpan < new TimeSpan (0, 0, 0))
                return new TimeSpan (0, 0, 0);

            // Integer division drops the fraction. For example, 7.8 s is 78,000,000 ticks; divided
            // by 10,000,000 that gives 7, and multiplied back it gives exactly 7 s.
            runTimePlaySpan = new TimeSpan (runTimePlaySpan.Ticks / TimeSpan.TicksPerSecond * TimeSpan.TicksPerSecond);
            return runTimePlaySpan;
        }
    }

    public int Points {
		get { return collectedPoints; }
		set { collectedPoints = value; }
    }		

    public bool IsGamePaused {
        get { return IsTogglePaused; }
    }	

	/// <summary>
	/// Falls back to 5 s when GameManager has no current level data.
	/// </summary>
	public TimeSpan getPar() {
		// Get the par
		LevelData levelData = GameManager.Instance.CurrentLevelData();
		if(levelData == null) 
			return new TimeSpan(0,0,5);
		
		return levelData.Par;
		
	}

    public BackgroundTune backgroundTune {
        get { return backgroundTuneObj; }
    }
    /// <summary>
    /// Instance points at the latest LevelManager to wake, so each loaded level scene replaces the
    /// previous one.
    /// </summary>
    public void Awake () {
        Instance = this;

        // The tune is optional; backgroundTune stays null when no object carries the
        // BackgroundTune tag.
        GameObject backgroundTune = GameObject.FindGameObjectWithTag("BackgroundTune");
        if(backgroundTune != null) {
            backgroundTuneObj = backgroundTune.GetComponent<BackgroundTune> ();
        }
    }

    public void Start () {
        PlasmaBall = FindObjectOfType<Player> ();
        Camera = FindObjectOfType<CameraController> ();

        // All three stamps start equal, so RunningTime reads zero and the first resume shifts
        // started by the pause length only.
        started = finished = paused = DateTime.UtcNow;

        // timeScale is global and carries across scene loads, so a level starts unpaused even if
        // the previous scene left it at 0.
        Time.timeScale = 1;
        IsLevelRunning = true;
    }

    public void AddPoints (int points) {
        Points += points;
    }

    /// <summary>
    /// For example, at 7 s running, removing 3 s moves started 3 s later and the clock reads 4 s.
    /// At 2 s, removing 3 s does nothing, so the clock never goes below zero.
    /// </summary>
    public void RemoveSeconds (int seconds) {
        TimeSpan ts = new TimeSpan (0, 0, seconds);

        if (RunningTime.Subtract (ts).TotalSeconds >= 0) {
            started = started.Add (ts);
        }
    }

    public void RestartLevel () {
        Points = 0;
        // Clearing the toggle first lets OnApplicationPause(false) take its resume branch, which
        // resets timeScale to 1 and restarts the clock while the fade runs.
        IsTogglePaused = false;

        GameManager.Instance.ReloadCurrentLevel ();
        OnApplicationPause (false);
    }

    public void PlayerDied () {
        Points = 0;
        // Points are cleared before the fade, and the Fail scene uses a fade damp of 5 instead of
        // FADE_TIME.
        GameManager.Instance.LoadSceneWithFade("Fail", new Color (0.15f, 0.19f, 0.24f), 5);
    }

    public void StartTheClock () {
        // adjust for paused time
        // Shifts the start by the length of the pause. For example, after a 10 s pause, started
        // moves 10 s later.
        this.started = this.started.Add (DateTime.UtcNow.Subtract (this.paused));

        IsLevelRunning = true;
    }

    public void PauseTheClock () {
        // record paused time
        paused = DateTime.UtcNow;
        finished = DateTime.UtcNow;

        IsLevelRunning = false;
    }

    /// <summary>
    /// Sets the same stamps as PauseTheClock. Hole.OnTriggerEnter2D calls this when the ball drops
    /// in.
    /// </summary>
    public void StopTheClock () {
        paused = DateTime.UtcNow;
        finished = DateTime.UtcNow;

        IsLevelRunning = false;
    } 

    public void ItsInTheHole() {
        // The check keeps finished from moving when the clock was already stopped, so the recorded
        // time is the one taken at the stop.
        if (IsLevelRunning)
            StopTheClock();

		// Passes the untruncated finished minus started, not RunningTime, so fractions of a second
		// count toward Best until SetLevelData stores it as minutes and seconds.
		GameManager.Instance.FinishedLevel(GameManager.Instance.CurrentLevel(), this.finished.Subtract (this.started), this.Points);
		GameManager.Instance.LoadScene ("Win");
    }

    /// <summary>
    /// Flips the toggled pause and applies it; unpausing here also restarts the clock and resets
    /// timeScale.
    /// </summary>
    public void TogglePause () {
        IsTogglePaused = !IsTogglePaused;
        OnApplicationPause (IsTogglePaused);
    }

    /// <summary>
    /// Unity also calls this when the app loses or regains focus. The clock changes only when its
    /// state differs, so repeated calls do not shift started twice. timeScale 0 also freezes
    /// WaitForSeconds. A resume leaves a toggled pause in place.
    /// </summary>
    public void OnApplicationPause (bool shouldPause) {
        if (shouldPause) {
            Time.timeScale = 0;
            if (IsLevelRunning)
                PauseTheClock ();
        } else if (!IsTogglePaused) {
            Time.timeScale = 1;
            if (!IsLevelRunning)
                StartTheClock ();
        }
    }
}
