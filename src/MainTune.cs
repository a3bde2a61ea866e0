using UnityEngine;

public class MainTune : MonoBehaviour {
    public static MainTune instance;

    /// <summary>
    /// Keeps one copy alive across scene loads and destroys any later duplicate.
    /// </summary>
    public void Awake () {
        //Check if instance already exists
        if (instance != null && instance != this) {
            //Destroy self if instance already exists
            Destroy (this.gameObject);
            return;
        }

        instance = this;
        
        // Don't let this object be destroyed
        DontDestroyOnLoad (this.gameObject);
    }

    /// <summary>
    /// Build index 5 or higher ends the music, so it plays only through scenes 0 to 4.
    /// </summary>
    public void OnLevelWasLoaded (int level) {
        // Once the sequence ends kill self
        if (level >= 5) {
            Destroy (this.gameObject);
        }
    }
}
