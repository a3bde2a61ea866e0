/*
 * Runs a black-hole warning once, when the SawBlackholeTutorial preference reads GameManager.NO.
 * Start pauses the level and disables the pause button. A coroutine then shows the text, grows and
 * later shrinks the hand sprite, and gives control back. HandAppear and HandDisappear run
 * alongside the main sequence rather than being awaited.
 */
using System.Collections;
using System;
using UnityEngine;
using UnityEngine.UI;

public class TutorialBlackhole : MonoBehaviour {
	private SpriteRenderer sprite;
	public Text tutorialText;
	public Image tutorialBackground;
	public Button pauseButton;

	public void Awake() {
		sprite = GetComponent<SpriteRenderer>();
	}

	public void Start() {
		int sawTutorial = PlayerPrefs.GetInt("SawBlackholeTutorial");
		if (sawTutorial == GameManager.NO) {
			pauseButton.enabled = false;
			LevelManager.Instance.IsLevelRunning = false;
			tutorialText.enabled = true;
			tutorialBackground.enabled = true;
			StartCoroutine(ShowHowToAvoidBlackholes());
		}
	}

	IEnumerator HandAppear() {
		sprite.enabled = true;
		// Scale rises in 0.1 steps to about 1.0, and the 1.05 bound keeps the last step even if
		// float error leaves it slightly above 1. Each wait resumes on a later frame, so growing
		// takes at least eleven frames.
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

	IEnumerator ShowHowToAvoidBlackholes() {
		yield return new WaitForSeconds(1f);
		tutorialText.text = " Look out! \n There be black holes about. Don’t get sucked in.";
		yield return new WaitForSeconds(2.1f);
		StartCoroutine(HandAppear());
		yield return new WaitForSeconds(2.1f);
		StartCoroutine(HandDisappear());
		tutorialText.text = string.Empty;
		tutorialBackground.enabled = false;
		// Play resumes with started stamped at the current UTC time and the flag set to
		// GameManager.YES, so Start skips this tutorial next time.
		LevelManager.Instance.started = DateTime.UtcNow;
		LevelManager.Instance.IsLevelRunning = true;
		pauseButton.enabled = true;
		PlayerPrefs.SetInt("SawBlackholeTutorial", GameManager.YES);
		yield return null;
	}
}
