// Replacement for NGUI's UICenterOnChild: CenterOn(child) moves the child to the centre, records it and calls onCenter.
using UnityEngine;

public class UICenterOnChild : MonoBehaviour {
    public delegate void OnCenterCallback(GameObject centeredObject);
    public OnCenterCallback onCenter;
    public GameObject centeredObject { get; private set; }

    // On start the child nearest the centre (the parent's origin) is centred.
    void Start() {
        Vector3 c = transform.parent != null ? transform.parent.position : Vector3.zero;
        Transform best = null;
        foreach (Transform t in transform)
            if (t.gameObject.activeInHierarchy && (best == null || Vector3.Distance(t.position, c) < Vector3.Distance(best.position, c))) best = t;
        if (best != null) CenterOn(best);
    }

    public void CenterOn(Transform target) {
        transform.localPosition = -target.localPosition;
        centeredObject = target.gameObject;
        if (onCenter != null) onCenter(centeredObject);
    }
}
