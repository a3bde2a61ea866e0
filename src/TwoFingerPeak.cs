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
	}

	IEnumerator CameraRefollowWithPauseCo() {
		// After a 0.5 s pause, the camera goes back to following.
		yield return new WaitForSeconds(0.5f);
		_controller.IsFollowing = true;
		yield return null;
	}
}
