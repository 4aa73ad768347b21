// Replacement for NGUI HUD Text's UIFollowTarget: keeps its object at the target's screen position in the UI camera's world.
using UnityEngine;

public class UIFollowTarget : MonoBehaviour {
    public Transform target;
    public Camera gameCamera, uiCamera;

    void LateUpdate() {
        if (target == null || gameCamera == null || uiCamera == null) return;
        Vector3 p = uiCamera.ScreenToWorldPoint(gameCamera.WorldToScreenPoint(target.position));
        transform.position = new Vector3(p.x, p.y, transform.position.z);
    }
}
