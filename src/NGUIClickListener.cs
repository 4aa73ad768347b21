/*
 * Logs a debug line when NGUI sends this object an OnClick message.
 */
using UnityEngine;

public class NGUIClickListener : MonoBehaviour
{
    void OnClick()
    {
        Debug.Log("ugui click");
    }
}
