/*
 * Turns a single touch into tether commands for the ball. A touch that starts over a 3D collider
 * sends that object BindBall and remembers it. A touch that misses breaks the tether, unless it
 * lands on the pause button area. A cancelled touch sends UnBindBall to the remembered object and
 * then forgets it.
 */
using UnityEngine;
using UnityEngine.UI;

public class OnTouchDown : MonoBehaviour {

	private GameObject objectGameBall;
	private Player plasmaBall;
	private GameObject boundObject;

	public void Awake () {
		objectGameBall = GameObject.FindGameObjectWithTag ("Player");
		if( objectGameBall != null ) {
			plasmaBall = objectGameBall.GetComponent<Player>();
		} 
	}

	public void FixedUpdate() {
		
		Vector2 touchPosition = new Vector2(0.0f, 0.0f); //puts it at lower left
		RaycastHit hit;
		Ray myRay = Camera.main.ScreenPointToRay (touchPosition); 
		
		if (Input.touchCount == 1) { // user is touching the screen with a single touch

			if(Input.GetTouch(0).phase.Equals(TouchPhase.Began)) { 
				// will be called only once when user presses down
				touchPosition = Input.GetTouch(0).position;
				myRay = Camera.main.ScreenPointToRay(touchPosition);
				
				if(Physics.Raycast(myRay, out hit)) {
					boundObject = hit.transform.gameObject;
					boundObject.SendMessage("BindBall");
				} else if(!IsPauseButtonArea(touchPosition)) {
					if(plasmaBall != null) {
						plasmaBall.BreakTether();
					}
				}
				
			}
			
			if(Input.GetTouch(0).phase.Equals(TouchPhase.Canceled)) {
				if(boundObject != null) {
					boundObject.SendMessage("UnBindBall");
					boundObject = null;
				}
			}
					
		}

	}

	private bool IsPauseButtonArea(Vector3 pos) {
		// Coordinates are screen pixels with the origin at the bottom left; a touch at (100, 100)
		// falls inside the area.
		return (pos.x >= 47f && pos.x <= 162f && pos.y >= 44f && pos.y <= 158f);
    }
}
