using UnityEngine;

/// <summary>
/// for minimap detector when you are in the top of the camera ,,, some erroeus w/h.
/// </summary>
public class MyWorldPos : MonoBehaviour {

    public Vector3 myWorldPos;
    public Camera uiCamera;

    public Vector3 fixedPos ;

    private void Awake()
    {
        // Converts the UI position to screen space and then into main-camera world space, once on
        // Awake.
        myWorldPos = Camera.main.ScreenToWorldPoint(uiCamera.WorldToScreenPoint(transform.position));
        // Manual offset added after the conversion.
        myWorldPos += fixedPos;
    }
}
