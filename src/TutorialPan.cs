/*
 * Plays the two-finger pan tutorial once, gated by SawPanTutorial. Start pauses the level and
 * disables the pause button. ShowHowToPan places the hand, grows it, drifts it along a circle for
 * 100 frames, shrinks it and resumes play. Unlike the other tutorials, this one writes the seen
 * flag during the motion rather than at the end.
 */
using System.Collections;
using System;
using UnityEngine;
using UnityEngine.UI;

public class TutorialPan : MonoBehaviour {
	private SpriteRenderer sprite;
	public Text tutorialText;
	public Image tutorialBackground;
	public Button pauseButton;

	public void Awake() {
		sprite = GetComponent<SpriteRenderer>();
	}

	public void Start() {
		int sawTutorial = PlayerPrefs.GetInt("SawPanTutorial");
		if (sawTutorial == GameManager.NO) {
			pauseButton.enabled = false;
			LevelManager.Instance.IsLevelRunning = false;
			tutorialText.enabled = true;
			tutorialBackground.enabled = true;
			StartCoroutine(ShowHowToPan());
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
		for (float steps = 1f; steps >= 0; steps -= .1f) {
			transform.localScale = new Vector3(steps, steps, 1f);
			yield return new WaitForSeconds(.001f);
		}
		sprite.enabled = false;
		yield return null;
	}

	IEnumerator ShowHowToPan() {
		yield return new WaitForSeconds(1.5f);
		transform.position = new Vector3(1.56f, 1.46f, 0f);
		tutorialText.text = "Stroke the screen with two fingers to take a cheeky look. Perv.";
		StartCoroutine(HandAppear());
		yield return new WaitForSeconds(0.5f);
		// The hand's position when the loop begins becomes the centre of its moving path.
		float cx = transform.position.x;
		float cy = transform.position.y;
		float rad = 1f;
		float angle = 0.0f;
		// Each pass yields one frame, and MoveTowards caps travel at 3 units per second. The first
		// target is (cx, cy + 1), one unit above the start, so the hand needs about a third of a
		// second to reach the ring and then trails along it. At 60 fps the angle ends near 1.67
		// radians.
		for (float steps = 0f; steps < 100f; steps += 1f) {
			angle += Time.deltaTime;
			float newX = cx + Mathf.Sin(angle) * rad;
			float newY = cy + Mathf.Cos(angle) * rad;
			Vector3 newPos = new Vector3(newX, newY, transform.position.z);
			transform.position = Vector3.MoveTowards(transform.position, newPos, 3 * Time.deltaTime);
			PlayerPrefs.SetInt("SawPanTutorial",GameManager.YES);
			yield return null;
		}
		yield return new WaitForSeconds(0.5f);
		StartCoroutine(HandDisappear());
		// This half-second wait gives HandDisappear time to shrink the hand before the overlay
		// clears.
		yield return new WaitForSeconds(0.5f);
		tutorialText.text = string.Empty;
		tutorialBackground.enabled = false;
		LevelManager.Instance.started = DateTime.UtcNow;
		LevelManager.Instance.IsLevelRunning = true;
		pauseButton.enabled = true;
		yield return null;
	}

}
