using UnityEngine;

public class RateDialogEventHandler : MonoBehaviour
{
    public DialogManager dialogManager;

    public EventDelegate onBeforeGoToRate;
    public EventDelegate onCancel;

    public string androidUrl = "market://details?id=com.example.nameHere";
    public string iosUrl = "itms-apps://itunes.com/apps/nameHere";


    public void goToRate()
    {
        if (onBeforeGoToRate != null)
        {
            onBeforeGoToRate.Execute();
        }
        // Opens iosUrl on an iPhone, androidUrl elsewhere. The dialog then closes through cancel,
        // which also fires onCancel.
        Application.OpenURL(Application.platform == RuntimePlatform.IPhonePlayer ? iosUrl : androidUrl);
        cancel();
    }

    public void cancel()
    {
        dialogManager.hide();
        if (onCancel != null)
        {
            onCancel.Execute();
        }
    }
}
