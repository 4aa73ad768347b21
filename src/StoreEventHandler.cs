/*
 * Hides the restore button on Awake. restoreItem shows the loading window, and hideLoading hides
 * it again three seconds later.
 */
using UnityEngine;

public class StoreEventHandler : MonoBehaviour 
{
    public GameObject  restoreButton;
    public GameObject loadingWindow;
    
    void Awake()
    {
        restoreButton.SetActive(false);
    }
    
    public void restoreItem()
    {
        loadingWindow.SetActive(true);
        Invoke("hideLoading", 3f);
    }

    void hideLoading()
    {
        loadingWindow.SetActive(false);
    }
}
