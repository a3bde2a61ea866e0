/*
 * Keeps the game's progress in PlayerPrefs and drives scene changes, created lazily as one shared
 * instance. Each level is stored as a set of keys named "<level>.<field>". SetLevelData writes
 * these keys and GetLevelData reads them back into a fresh LevelData, with times kept as
 * "minutes:seconds" strings. On first creation, if the "currentLevel" or "NewStuff" key is
 * missing, every level from LevelInfo is written with its defaults before the current level is
 * read. FinishedLevel records a result and unlocks the next level. LoadLevel, ReloadCurrentLevel
 * and LoadLevelSelect all go through LoadSceneWithFade, which hands the transition to a new Fader
 * object.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

// Singleton class
public class GameManager {
    private static GameManager _instance;

    /// <summary>
    /// Integer flags used for LevelData.Locked and the "NewStuff" key, since PlayerPrefs stores
    /// ints rather than bools.
    /// </summary>
    public static readonly int YES = 1;
    public static readonly int NO = 0;

    /// <summary>
    /// A Best equal to this marks a level with no recorded finish, so FinishedLevel replaces it
    /// with the first time it gets.
    /// </summary>
    public static readonly TimeSpan ZERO_TIMESPAN = new TimeSpan (0, 0, 0);

	/// <summary>
	/// The current level's name and data are cached here and refreshed only by the constructor and
	/// LoadLevel. Writes made later through SetLevelData do not show in _currentLevelData until one
	/// of those runs again.
	/// </summary>
	private static string _currentLevel;
    private static LevelData _currentLevelData;
    /// <summary>
    /// Set by SetPreviewLevel; stays null until then, or when the named level has no stored data.
    /// </summary>
    private static LevelData _previewLevelData;
    private List<string> _insults;
    private Sprite[] _sprites;
    private string[] _spriteNames;

    public static Color BLUE_COLOR = new Color (0.137f, 0.807f, 0.956f);
    public static float FADE_TIME = 4f;

    private GameManager () {
        // If either key is missing, all level entries are reset to the LevelInfo defaults,
        // including unlock state and best times, and currentLevel points at Lvl_01. Setting
        // NewStuff afterwards keeps later launches from resetting again.
        if (!PlayerPrefs.HasKey ("currentLevel") || !PlayerPrefs.HasKey ("NewStuff")) {
            ResetLevelDefaults ();
            PlayerPrefs.SetInt ("NewStuff", GameManager.NO);
        }

        BuildInsultArray ();

        // The reset above must run first so that currentLevel and its level keys exist when they
        // are read here.
        _currentLevel = PlayerPrefs.GetString ("currentLevel");
        _currentLevelData = GetLevelData (_currentLevel);

        // The names are copied into a parallel array so LoadSprite can find a sprite by name with
        // Array.IndexOf. The indices match _sprites.
        _sprites = Resources.LoadAll<Sprite>("Sprites");
        _spriteNames = new string[_sprites.Length];

        for(int i=0; i<_spriteNames.Length; i++) {
            _spriteNames[i]=_sprites[i].name;
        }
    }

    public static GameManager Instance {
        get {
            // The instance is created on first access, which also runs the PlayerPrefs setup and
            // the sprite loading in the constructor.
            return _instance ?? (_instance = new GameManager ());
        }
    }

    /// <summary>
    /// Level names with no stored data are ignored and nothing is written.
    /// </summary>
    public void FinishedLevel (string level, TimeSpan finishTime, int points) {
        LevelData levelData = GetLevelData (level);

        if (levelData == null)
            return;

        if (levelData.Best == ZERO_TIMESPAN || finishTime < levelData.Best) // if this is a new record
            levelData.Best = finishTime;

		// Points are overwritten on every finish, unlike Best, which only ever moves down.
		levelData.Points = points;

        // The record is saved before the next level is unlocked. UnlockLevel reads its own copy
        // from PlayerPrefs, so the two writes touch different keys.
        SetLevelData (levelData);

        if (levelData.NextLevel != null)
            UnlockLevel (levelData.NextLevel);
    }

    public string CurrentLevel () {
        return _currentLevel;
    }

    public LevelData CurrentLevelData () {
        return _currentLevelData;
    }

    public LevelData PreviewLevelData () {
        return _previewLevelData;
    }

    public void ReloadCurrentLevel () {
        LoadSceneWithFade (CurrentLevel (), BLUE_COLOR, FADE_TIME);
    }

    public void SetPreviewLevel (string levelName) {
        _previewLevelData = GetLevelData (levelName);
    }

    public void UnlockLevel (string levelName) {
        LevelData level = GetLevelData (levelName);

        if (level == null)
            return;

        level.Locked = NO;

        SetLevelData (level);
    }

    /// <summary>
    /// Names with no stored data are ignored, so a scene only loads for levels known to
    /// PlayerPrefs. The name is also stored as currentLevel so the next launch starts from it.
    /// </summary>
    public void LoadLevel (string levelName) {
		if (GetLevelData (levelName) != null ) {
			_currentLevel = levelName;
			PlayerPrefs.SetString ("currentLevel", levelName);
			_currentLevelData = GetLevelData (levelName);
			LoadSceneWithFade (levelName, BLUE_COLOR, FADE_TIME);
		}
    }

    /// <summary>
    /// Creates a new GameObject named Fader and sets up its Fader component. The scene change
    /// itself is left to that component once start is set.
    /// </summary>
    public void LoadSceneWithFade (string scene, Color col, float damp) {
        GameObject objFader = new GameObject ();
        objFader.name = "Fader";
        Fader theFader = objFader.AddComponent<Fader> ();

        theFader.fadeDamp = damp;
        theFader.fadeScene = scene;
        theFader.fadeColor = col;
        theFader.start = true;
    }

    public void LoadLevelSelect () {
        LoadSceneWithFade ("LevelSelect", BLUE_COLOR, FADE_TIME);
    }

    /// <summary>
    /// Unlike the methods above, this switches scenes at once without a fade.
    /// </summary>
    public void LoadScene(string sceneName) {
        SceneManager.LoadScene (sceneName);        
    }

    /// <summary>
    /// Looks the name up in _spriteNames and uses the same index in _sprites.
    /// </summary>
    public Sprite LoadSprite (string name) {
        int index = Array.IndexOf(_spriteNames, name);
        return _sprites [index];
    }

    public void SetLevelData (LevelData levelData) {
        PlayerPrefs.SetString (levelData.Name + ".Name", levelData.Name);
        PlayerPrefs.SetString (levelData.Name + ".DisplayName", levelData.DisplayName);
        // Only minutes and seconds are stored: 5 s is written as "0:5" and 1 min 12 s as "1:12".
        PlayerPrefs.SetString (levelData.Name + ".Par", levelData.Par.Minutes + ":" + levelData.Par.Seconds);
        PlayerPrefs.SetInt (levelData.Name + ".Locked", levelData.Locked);
        PlayerPrefs.SetInt (levelData.Name + ".Points", levelData.Points);
        PlayerPrefs.SetString (levelData.Name + ".Best", levelData.Best.Minutes + ":" + levelData.Best.Seconds);
        PlayerPrefs.SetString (levelData.Name + ".NextLevel", levelData.NextLevel);
        PlayerPrefs.Save ();
    }

    /// <summary>
    /// Whether a level exists is decided by the "&lt;level&gt;.Name" key alone; the other keys are
    /// read with PlayerPrefs defaults.
    /// </summary>
    public LevelData GetLevelData (string levelName) {
        if (!PlayerPrefs.HasKey (levelName + ".Name"))
            return null;

        return new LevelData {
            Name = PlayerPrefs.GetString (levelName + ".Name"),
            DisplayName = PlayerPrefs.GetString (levelName + ".DisplayName"),
            Par = StringToTimeSpan (PlayerPrefs.GetString (levelName + ".Par")),
            Best = StringToTimeSpan (PlayerPrefs.GetString (levelName + ".Best")),
            Locked = PlayerPrefs.GetInt (levelName + ".Locked"),
            Points = PlayerPrefs.GetInt (levelName + ".Points"),
            NextLevel = PlayerPrefs.GetString (levelName + ".NextLevel")
        };
    }

    /// <summary>
    /// Parses the "minutes:seconds" form written by SetLevelData, so "1:12" gives 72 seconds. A
    /// string with no colon gives a zero TimeSpan.
    /// </summary>
    public TimeSpan StringToTimeSpan (string timeString) {
        string[] split = timeString.Split (new char[] {':'});

        if (split.Length < 2) {
            return new TimeSpan ();
        }

        return new TimeSpan (0, Int32.Parse (split [0]), Int32.Parse (split [1]));
    }

    public string GetRandomInsult () {        
        // UnityEngine.Random.Range with int arguments excludes the maximum, so the index runs from
        // 0 to Count - 1.
        int rand = GetRandomInt (0, this._insults.Count);
        return this._insults [rand];
    }
    
	#region Private Methods

    private int GetRandomInt (int min, int max) {
        return UnityEngine.Random.Range (min, max);
    }

    private void BuildInsultArray () {
        _insults = new List<string> () {
        "Disappointing",
        "Unsatisfying",
        "Unsatisfactory",
        "Inadequate",
        "Unacceptable",
        "Deficient",
        "Incompetent",
        "Insufficient",
        "Lacking",
        "Shameful",
        "Failure",
        "Grievous",
        "Useless",
        "Atrocious",
        "Defeated",
        "Incompetent",
        "Intolerable",
        "Laughable",
        "Inferior",
        "Meager",
        "Medicore",
        "Regrettable",
        "Lamentable",
        "Deplorable",
        "Tragic",
        "Heartbreaking"
        };
    }

	/// <summary>
	/// Writes every LevelInfo entry to PlayerPrefs, overwriting any saved progress under those
	/// names, then saves.
	/// </summary>
	private void ResetLevelDefaults() {
		List<LevelData> levels = LevelInfo.AllLevels ();
		for(int i=0; i<levels.Count; i++) {
			SetLevelData(levels[i]);		
		}
        PlayerPrefs.SetString ("currentLevel", "Lvl_01");
        PlayerPrefs.Save ();
	}

    #endregion        
}
