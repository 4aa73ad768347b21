// Replacement for NGUI's UICenterOnClick: a click on a scroll item centres it in the UICenterOnChild above it.
using UnityEngine;

public class UICenterOnClick : MonoBehaviour {
    void OnClick() {
        for (Transform t = transform.parent; t != null; t = t.parent) {
            UICenterOnChild c = t.GetComponent<UICenterOnChild>();
            if (c != null) { c.CenterOn(transform); return; }
        }
    }
}
