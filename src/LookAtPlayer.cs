/*
 * Turns this object about the z axis each frame so that its local up axis points at targetObject,
 * and does nothing while no target is set.
 */
using UnityEngine;

public class LookAtPlayer : MonoBehaviour {

    public GameObject targetObject;
    public void Start () {
    }

    public void Update () {
		
        if (targetObject != null && targetObject.transform) {
            Vector3 targetDir = targetObject.transform.position - transform.position;
            float angle = Mathf.Atan2 (targetDir.y, targetDir.x) * Mathf.Rad2Deg;
            transform.rotation = Quaternion.Euler (new Vector3 (0f, 0f, angle - 90));
        }
    }
}
