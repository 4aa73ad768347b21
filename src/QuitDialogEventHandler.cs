/*
 * Dialog buttons: quitGame runs onBeforeQuit and then exits the application. cancel hides the
 * dialog and then runs onCancel. Either delegate may be left null.
 */
using UnityEngine;

public class QuitDialogEventHandler : MonoBehaviour {

    public DialogManager dialogManager;

    public EventDelegate onBeforeQuit;
    public EventDelegate onCancel;

    public void quitGame()
    {
        if(onBeforeQuit != null)
        {
            onBeforeQuit.Execute();
        }
        Application.Quit();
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
