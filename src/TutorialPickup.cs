/*
 * Shows the pickup tutorial once, when SawPickupTutorial reads GameManager.NO. Start pauses the
 * level and disables the pause button. ShowHowToPickup shows the text, grows the hand sprite for
 * two seconds, then starts its shrink, clears the overlay, stamps LevelManager's start time and
 * re-enables play.
 */
using System.Collections;
using System;
using UnityEngine;
using UnityEngine.UI;

public class TutorialPickup : MonoBehaviour {
	private SpriteRenderer sprite;
	public Text tutorialText;
	public Image tutorialBackground;
	public Button pauseButton;

	public void Awake() {
		sprite = GetComponent<SpriteRenderer>();
	}

	public void Start() {
		int sawTutorial = PlayerPrefs.GetInt("SawPickupTutorial");
		if (sawTutorial == GameManager.NO) {
			pauseButton.enabled = false;
			LevelManager.Instance.IsLevelRunning = false;
			tutorialText.enabled = true;
			tutorialBackground.enabled = true;
			StartCoroutine(ShowHowToPickup());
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

	IEnumerator ShowHowToPickup() {
		yield return new WaitForSeconds(1f);
		tutorialText.text = "Pick these up to knock a few seconds off your time.";
		yield return new WaitForSeconds(1f);
		StartCoroutine(HandAppear());
		yield return new WaitForSeconds(2f);
		// HandDisappear is not awaited, so the shrink goes on while the level is already running
		// again.
		StartCoroutine(HandDisappear());
		tutorialText.text = string.Empty;
		tutorialBackground.enabled = false;
		LevelManager.Instance.started = DateTime.UtcNow;
		LevelManager.Instance.IsLevelRunning = true;
		pauseButton.enabled = true;
		// Storing GameManager.YES makes Start skip this tutorial from then on.
		PlayerPrefs.SetInt("SawPickupTutorial", GameManager.YES);
		yield return null;
	}
}
