using UnityEngine;

/// <summary>
/// The level's music, on the object tagged "BackgroundTune" beside its AudioSource.
/// </summary>
public class BackgroundTune : MonoBehaviour {
    private AudioSource tune;
    private float normalVolume;

    public void Awake () {
        tune = GetComponent<AudioSource> ();
    }

    public void LowerVolume () {
        normalVolume = tune.volume;
        tune.volume = normalVolume / 4;
    }

    public void RestoreVolume () {
        tune.volume = normalVolume;
    }
}
