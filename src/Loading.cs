/*
 * Shows a loading window and, for a positive time, closes it after that many seconds. With the
 * default -1 it stays open until closeWindow runs, which fires onClose first.
 */
using UnityEngine;

public class Loading : MonoBehaviour {

    public EventDelegate onClose;

    public void closeWindow()
    {
        if(onClose != null)
        {
            onClose.Execute();
        }
        gameObject.SetActive(false);
    }

    public void showWindow(float time = -1f)
    {
        gameObject.SetActive(true);
        if (time > 0f)
        {
            Invoke("closeWindow", time);
        }
    }
}
