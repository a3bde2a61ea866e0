using System.Collections;
using UnityEngine;

/// <summary>
/// Holds the camera and CameraController from the same object, which must carry both components.
/// </summary>
public class TwoFingerPeak : MonoBehaviour {
	public float mouseSensitivity = 50f;
	public float deltaOffset = 150f;
	private Camera _camera;
	private CameraController _controller;
	Vector3 _initialMousePosition = Vector3.zero;

	public void Awake() {
		_camera = GetComponent<Camera>();
		_controller = GetComponent<CameraController>();
	}

	public void Update() {
		if (Input.touchCount != 2)
			return;

		Touch first = Input.GetTouch(0);
		Touch second = Input.GetTouch(1);
		Vector3 midpoint = (first.position + second.position) / 2;

		if (first.phase == TouchPhase.Began || second.phase == TouchPhase.Began) {
			_controller.IsFollowing = false;
			_initialMousePosition = midpoint;
		} else if (first.phase == TouchPhase.Ended || second.phase == TouchPhase.Ended) {
			StartCoroutine(CameraRefollowWithPauseCo());
		} else {
			// The fingers' movement since they came down, capped at deltaOffset pixels; the camera
			// moves against its change this frame, so it stays within deltaOffset / mouseSensitivity
			// world units of where it started.
			Vector3 lastMidpoint = midpoint - (Vector3)((first.deltaPosition + second.deltaPosition) / 2);
			Vector3 before = Vector3.ClampMagnitude(lastMidpoint - _initialMousePosition, deltaOffset);
			Vector3 now = Vector3.ClampMagnitude(midpoint - _initialMousePosition, deltaOffset);
			_camera.transform.position += (before - now) / mouseSensitivity;
		}
	}

	IEnumerator CameraRefollowWithPauseCo() {
		// After a 0.5 s pause, the camera goes back to following.
		yield return new WaitForSeconds(0.5f);
		_controller.IsFollowing = true;
		yield return null;
	}
}
