using UnityEngine;

/// <summary>
/// On the main camera. While IsFollowing, keeps the camera's x and y on the ball; z is left as is.
/// </summary>
public class CameraController : MonoBehaviour {
    public bool IsFollowing = true;

    private GameObject ball;

    public void Start () {
        ball = GameObject.FindGameObjectWithTag ("Player");
    }

    public void LateUpdate () {
        if (IsFollowing && ball != null)
            transform.position = new Vector3 (ball.transform.position.x, ball.transform.position.y, transform.position.z);
    }
}
