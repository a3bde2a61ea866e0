using UnityEngine;

/// <summary>
/// On a bar tagged "Bindable". OnTouchDown sends BindBall when a tap's ray hits the bar's 3D
/// collider, and UnBindBall when that touch is cancelled.
/// </summary>
public class Bindable : MonoBehaviour {
    public void BindBall () {
        Ball ().AttachTether (transform.position);
    }

    public void UnBindBall () {
        Ball ().BreakTether ();
    }

    private Player Ball () {
        return GameObject.FindGameObjectWithTag ("Player").GetComponent<Player> ();
    }
}
