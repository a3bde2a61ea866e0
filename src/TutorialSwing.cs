/*
 * Teaches binding in two steps the first time SawBindTutorial reads GameManager.NO. Start pauses
 * the level. ShowHowToBind then shows a tap on the bars at one position and a tap elsewhere at
 * another, each with a grow and shrink of the hand sprite. A closing message stays for three
 * seconds before play resumes. HandAppear and HandDisappear set the scale, and the Animator's
 * DoTap bool sets the tap pose.
 */
using System.Collections;
using System;
using UnityEngine;
using UnityEngine.UI;

public class TutorialSwing : MonoBehaviour {
	private Animator handAnimator;
	private SpriteRenderer sprite;
	public Text tutorialText;
	public Image tutorialBackground;
	public Button pauseButton;

	public void Awake(){
		handAnimator = GetComponent<Animator>();
		sprite = GetComponent<SpriteRenderer>();
	}

	public void Start () {
		int sawTutorial = PlayerPrefs.GetInt("SawBindTutorial");
		if (sawTutorial == GameManager.NO) {
			pauseButton.enabled = false;
			LevelManager.Instance.IsLevelRunning = false;
			tutorialText.enabled = true;
			tutorialBackground.enabled = true;
			StartCoroutine(ShowHowToBind());
		}
	}

	IEnumerator HandAppear() {
		sprite.enabled = true;
		for (float steps = 0f; steps < 1.05f; steps += .1f) {
			transform.localScale = new Vector3(steps, steps, 1f);
			yield return new WaitForSeconds(.001f);
		}
		yield return null;
	}
		
	IEnumerator HandDisappear() {
		for (float steps = 1f; steps > 0; steps -= .1f) {
			transform.localScale = new Vector3(steps, steps, 1f);
			yield return new WaitForSeconds(.001f);
		}
		sprite.enabled = false;
		yield return null;
	}

	IEnumerator ShowHowToBind() {
		yield return new WaitForSeconds (1f);
		transform.position = new Vector3(-1.45f, 4.73f, 0f);
		StartCoroutine(HandAppear());
		tutorialText.text = "Tap these bars and \n Plazmo will grab on.";
		yield return new WaitForSeconds(.1f);
		// DoTap is held true for 0.1 s here and for 0.3 s on the second tap, then cleared.
		handAnimator.SetBool("DoTap",true);
		yield return new WaitForSeconds(.1f);
		handAnimator.SetBool("DoTap",false);
		yield return new WaitForSeconds(1f);
		StartCoroutine(HandDisappear());
		// The one-second wait after HandDisappear lets the shrink run before the hand jumps to the
		// second position and grows again, since both coroutines drive the same localScale.
		yield return new WaitForSeconds(1f);
		tutorialText.text = "Tap anywhere else and \n he’ll let go.";
		transform.position = new Vector3(5.41f, 4.87f, 0f);
		StartCoroutine(HandAppear());
		handAnimator.SetBool("DoTap",true);
		yield return new WaitForSeconds(.3f);
		handAnimator.SetBool("DoTap", false);
		yield return new WaitForSeconds(.5f);
		StartCoroutine(HandDisappear());
		yield return new WaitForSeconds(1f);
		tutorialText.text = "Hone these skills to get the best time possible!";
		yield return new WaitForSeconds(3);
		tutorialText.text = string.Empty;
		tutorialBackground.enabled = false;
		// started is stamped only after all the waits, about 8 s in total.
		LevelManager.Instance.started = DateTime.UtcNow;
		LevelManager.Instance.IsLevelRunning = true;
		pauseButton.enabled = true;
		PlayerPrefs.SetInt("SawBindTutorial", GameManager.YES);
		yield return null;
	}

	IEnumerator ShowHowToPan() {
		yield return null;
	}
}
