/*
 * On Android, holding Escape (the back key) runs onPress once and then ignores the key until
 * setExecutable clears isExecuting through Invoke two seconds later.
 */
using UnityEngine;

public class AndroidBackKeyHandler : MonoBehaviour
{

    private const string FUNC_SET_EXECUTABLE = "setExecutable";

    public EventDelegate onPress;
    private bool isExecuting = false;

    private void Update()
    {
        if (Application.platform.Equals(RuntimePlatform.Android) && Input.GetKey(KeyCode.Escape))
        {
            if (isExecuting == false)
            {
                isExecuting = true;
                onPress.Execute();
                // Any pending reset is cancelled before a new one is scheduled, so only one
                // two-second timer is ever queued.
                if (IsInvoking(FUNC_SET_EXECUTABLE))
                {
                    CancelInvoke(FUNC_SET_EXECUTABLE);
                }
                Invoke(FUNC_SET_EXECUTABLE, 2f);
            }
        }
    }

    private void setExecutable()
    {
        isExecuting = false;
    }
}
