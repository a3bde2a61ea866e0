using System.Collections;
using UnityEngine;

/// <summary>
/// The goal trigger. suppressLevelJump lets the ball enter without finishing the level.
/// </summary>
public class Hole : MonoBehaviour {
    public bool suppressLevelJump;

    public void OnTriggerEnter2D (Collider2D other) {
        Player player = other.GetComponent<Player> ();

        if (player == null)
            return;

        //Lift the hole above the black hole animation when the Ball hits it
        GetComponent<SpriteRenderer>().sortingOrder = 3;

        if(!suppressLevelJump) {
            player.BeHappy ();
            GetComponent<AudioSource> ().Play ();
            // The clock stops on contact, so the wait and the celebration below do not count
            // toward the time.
            LevelManager.Instance.StopTheClock ();
            StartCoroutine (ItsInTheHoleWithPauseCo ());
        }
    }

    // 'Pause' briefly to enjoy the glow and then finish up the level
    IEnumerator ItsInTheHoleWithPauseCo () {
        BackgroundTune backgroundTune = LevelManager.Instance.backgroundTune;
        yield return new WaitForSeconds (0.5f);
        bool gotPar = false;
        int pauseTime = 2;

        // Play the star animation and the earned or not music
        if (LevelManager.Instance.getPar().CompareTo(LevelManager.Instance.RunningTime) >= 0) {
            // Reaching par exactly still counts. For example, par 5 s with a time of 5 s earns the
            // star. RunningTime is in whole seconds.
            gotPar = true;
            pauseTime = 4;
        }
        
        // Expects one object tagged "HoleGlow" in the scene.
        GameObject holeGlowObj = GameObject.FindGameObjectWithTag("HoleGlow");

        // Lower the music so it doesn't drown out the sounds from the star or sad sound
        if(backgroundTune != null) {
            backgroundTune.LowerVolume ();
        }

        if(gotPar) {
            // Play the star sound
            AudioSource sound = holeGlowObj.GetComponent<AudioSource>();
            holeGlowObj.GetComponent<SpriteRenderer>().enabled = true;
            if(!sound.isPlaying)
                sound.Play();

            holeGlowObj.GetComponent<Animator>().SetBool("PlayGlow", true);
        }  else {
            // Play the not-good-enough sound
            AudioSource sound = holeGlowObj.GetComponents<AudioSource>()[1];
            if(sound != null && !sound.isPlaying) {
                sound.Play();
            }
        }
        
        // Pause for maximum enjoyment
        yield return new WaitForSeconds(pauseTime);
        // The finish is recorded and "Win" is loaded only after the pause.
        LevelManager.Instance.ItsInTheHole ();

        // Restore the music
        if(backgroundTune != null) {
            backgroundTune.RestoreVolume ();
        }

        yield return null;
    }
}
