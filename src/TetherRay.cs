/*
 * Draws a line from the Player-tagged object to a target and places this object's sprite as a hand
 * at the target end. ShowRay only sets a flag. Each Update finds the player again and then either
 * hides both renderers or recomputes the endpoints, which needs Start to have cached the renderers
 * first.
 */
using UnityEngine;

[RequireComponent(typeof(LineRenderer))]
public class TetherRay : MonoBehaviour {
	public GameObject target;
	public string sortingLayerName = "PlatformLayer";
	public int sortingOrder;
	public int zPosition = 10;
	public float armOffsetFromBallCenter = 0.4f;
	public float radiusToCheckForBindable = 0.01f;
	public float handOffsetFromArm = 0.18f;
	public float armWidthStart = 0.1f;
	public float armWidthEnd = 0.1f;

	private LineRenderer arm;
	private SpriteRenderer hand;
	private GameObject ball;

	private bool _rayOn;

	public void Start() {
		arm = GetComponent<LineRenderer>();
		// Two vertices: index 0 is the target end and index 1 is the ball end, as DisplayBeam sets
		// them.
		arm.SetVertexCount(2);
		arm.SetWidth(armWidthStart, armWidthEnd);
		arm.sortingLayerName = sortingLayerName;
		arm.sortingOrder = sortingOrder;

		hand = GetComponent<SpriteRenderer>();
	}

	public void Update() {
		ball = GameObject.FindGameObjectWithTag("Player");
		DisplayBeam();
	}

	public void ShowRay(bool On) {
		_rayOn = On;
	}

	private void DisplayBeam() {
		if (_rayOn) {
			arm.enabled = true;
			hand.enabled = true;

			Vector3 ballPos = new Vector3(ball.transform.position.x + armOffsetFromBallCenter, ball.transform.position.y, zPosition);
			Vector3 targetPos = new Vector3(target.transform.position.x + armOffsetFromBallCenter, target.transform.position.y, zPosition);

			// The target end keeps the rightward armOffsetFromBallCenter shift only if a
			// Bindable-tagged collider lies within the probe radius of the shifted point. Example:
			// a target at (2, 3) with offset 0.4 probes (2.4, 3); with no hit the end falls back
			// to (2, 3) and the hand goes to (2, 3.18).
			Collider2D[] overlaps = Physics2D.OverlapCircleAll(targetPos, radiusToCheckForBindable);
			bool targetIsBindable = false;
			for (int i = 0; i < overlaps.Length; i++) {
				if (overlaps[i].tag.Equals("Bindable")) {
					targetIsBindable = true;
					break;
				}
			}
			if (!targetIsBindable) {
				targetPos = new Vector3(target.transform.position.x, target.transform.position.y, zPosition);
			}
				
			transform.position = new Vector3(targetPos.x, targetPos.y + handOffsetFromArm, zPosition);

			arm.SetPosition(0, targetPos);
			arm.SetPosition(1, ballPos);
		}
		else {
			arm.enabled = false;
			hand.enabled = false;
		}
	}
}
