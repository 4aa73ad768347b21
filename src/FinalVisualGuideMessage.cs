/*
 * Shows one fixed toast, with the upgrade style, when toastFinalMessage is called.
 */
using UnityEngine;

public class FinalVisualGuideMessage : MonoBehaviour {

    public FinalVisualGuideMessage() {
    }

    public void toastFinalMessage() {
        ToastMessenger.instance.toast("Great job! Now Enjoy darkness!!", "upgrade");
    }
	
}
