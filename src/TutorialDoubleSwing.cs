/*
 * Shows the double-swing tutorial once, gated by the SawSwingTutorial preference. Start pauses the
 * level, and ShowHowToSwing walks a hand sprite through three taps before it resumes play and
 * stores GameManager.YES. HandAppear and HandDisappear animate the hand's scale alongside the
 * sequence, while the tap itself comes from the Animator's DoTap bool.
 */
using System.Collections;
using System;
using UnityEngine;
using UnityEngine.UI;

public class TutorialDoubleSwing : MonoBehaviour {
	private Animator handAnimator;
	private SpriteRenderer sprite;
	public Text tutorialText;
	public Image tutorialBackground;
	public Button pauseButton;

	public void Awake() {
		handAnimator = GetComponent<Animator>();
		sprite = GetComponent<SpriteRenderer>();
	}

	public void Start() {
		int sawTutorial = PlayerPrefs.GetInt("SawSwingTutorial");
		if (sawTutorial == GameManager.NO) {
			pauseButton.enabled = false;
			LevelManager.Instance.IsLevelRunning = false;
			tutorialText.enabled = true;
			tutorialBackground.enabled = true;
			StartCoroutine(ShowHowToSwing());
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

	IEnumerator ShowHowToSwing() {
		yield return new WaitForSeconds(1f);
		tutorialText.text = "Tap back and forth to get Plazmo to swing further.";
		StartCoroutine(HandAppear());
		// Each tap is a pulse: DoTap stays true for 0.1 s and is then cleared, with 1 s before the
		// next tap. The first tap plays at the object's scene position while HandAppear is still
		// growing it.
		handAnimator.SetBool("DoTap", true);
		yield return new WaitForSeconds(.1f);
		handAnimator.SetBool("DoTap", false);
		yield return new WaitForSeconds(1f);
		// The second and third taps move the hand to fixed world positions.
		transform.position = new Vector3(.3f, 4.31f, 0);
		handAnimator.SetBool("DoTap", true);
		yield return new WaitForSeconds(.1f);
		handAnimator.SetBool("DoTap", false);
		yield return new WaitForSeconds(1f);
		transform.position = new Vector3(-2.85f, 4.35f, 0);
		handAnimator.SetBool("DoTap", true);
		yield return new WaitForSeconds(.1f);
		handAnimator.SetBool("DoTap", false);
		yield return new WaitForSeconds(1f);
		StartCoroutine(HandDisappear());
		tutorialText.text = string.Empty;
		tutorialBackground.enabled = false;
		// started is stamped only as play resumes, after about 4.3 s of waits.
		LevelManager.Instance.started = DateTime.UtcNow;
		LevelManager.Instance.IsLevelRunning = true;
		pauseButton.enabled = true;
		PlayerPrefs.SetInt("SawSwingTutorial", GameManager.YES);
		yield return null;
	}
}
