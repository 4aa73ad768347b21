// Replacement for NGUI's UICenterOnChild: CenterOn(child) records the centred object and calls onCenter.
using UnityEngine;

public class UICenterOnChild : MonoBehaviour {
    public delegate void OnCenterCallback(GameObject centeredObject);
    public OnCenterCallback onCenter;
    public GameObject centeredObject { get; private set; }

    public void CenterOn(Transform target) {
        centeredObject = target.gameObject;
        if (onCenter != null) onCenter(centeredObject);
    }
}
