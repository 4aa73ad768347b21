/*
 * Owns eight UI windows, each addressed by an int ID constant. show closes every window first and
 * then opens the one for the given ID. hide and isShowing act on a single window, and hideAll
 * closes every assigned one. The first instance to wake becomes the static instance the event
 * handlers use.
 */
using UnityEngine;

public class WindowManager : MonoBehaviour {

    public static WindowManager instance { get; set; }

    /// <summary>
    /// IDs run from 1 to 8. Any other value falls through every switch, so show just closes
    /// everything and isShowing returns false.
    /// </summary>
    public const int TUTORIAL = 1;
    public const int CONTINUE = 2;
    public const int RESULT = 3;
    public const int PAUSE = 4;
    public const int CREDIT = 5;
    public const int NEXT_STAGE = 6;
    public const int STORE = 7;
    public const int LIFE = 8;

    public GameObject tutorialWindow;
    public GameObject continueWindow;
    public GameObject resultWindow;
    public GameObject pauseWindow;
    public GameObject creditWindow;
    public GameObject nextStageWindow;
    public GameObject storeWindow;
    public GameObject lifeWindow;
    

    private void Awake()
    {
        if(instance == null)
        {
            // Later copies leave the static reference alone. Unity's null comparison treats a
            // destroyed component as null, so a manager in a newly loaded scene can claim the
            // slot.
            instance = GetComponent<WindowManager>();
        }
    }
    public void show(int windowId)
    {
        // Closing everything first means callers never hide the current window before showing
        // another.
        hideAll();
        switch(windowId)
        {
            case TUTORIAL:
                tutorialWindow.SetActive(true);
                break;
            case CONTINUE:
                continueWindow.SetActive(true);
                break;
            case RESULT:
                resultWindow.SetActive(true);
                break;
            case PAUSE:
                pauseWindow.SetActive(true);
                break;
            case CREDIT:
                creditWindow.SetActive(true);
                break;  
            case NEXT_STAGE:
                nextStageWindow.SetActive(true);
                break;
            case STORE:
                storeWindow.SetActive(true);
                break;
            case LIFE:
                lifeWindow.SetActive(true);
                break;
        }
    }

    public bool isShowing(int windowId)
    {
        // Reports activeSelf, the window's own flag, so a window under an inactive parent can
        // still report true.
        switch (windowId)
        {
            case TUTORIAL:
                return tutorialWindow.activeSelf;
            case CONTINUE:
                return continueWindow.activeSelf;
            case RESULT:
                return resultWindow.activeSelf;
            case PAUSE:
                return pauseWindow.activeSelf;
            case CREDIT:
                return creditWindow.activeSelf;
            case NEXT_STAGE:
                return nextStageWindow.activeSelf;
            case STORE:
                return storeWindow.activeSelf;
            case LIFE:
                return lifeWindow.activeSelf;
        }
        return false;
    }

	public void hide(int windowId)
    {
        // Unlike hideAll, this has no null check, so the window for the given ID must be assigned.
        switch (windowId)
        {
            case TUTORIAL:
                tutorialWindow.SetActive(false);
                break;
            case CONTINUE:
                continueWindow.SetActive(false);
                break;
            case RESULT:
                resultWindow.SetActive(false);
                break;
            case PAUSE:
                pauseWindow.SetActive(false);
                break;
            case CREDIT:
                creditWindow.SetActive(false);
                break;
            case NEXT_STAGE:
                nextStageWindow.SetActive(false);
                break;
            case STORE:
                storeWindow.SetActive(false);
                break;
            case LIFE:
                lifeWindow.SetActive(false);
                break;
        }
    }

    public void hideAll()
    {
		// The null checks let a scene assign only the windows it uses; unassigned ones are
		// skipped.
		if(tutorialWindow!= null)
		{
            tutorialWindow.SetActive(false);
		}
        if (continueWindow != null)
        {
            continueWindow.SetActive(false);
        }
        if (resultWindow != null)
        {
            resultWindow.SetActive(false);
        }
        if (pauseWindow != null)
        {
            pauseWindow.SetActive(false);
        }
        if (creditWindow != null)
        {
            creditWindow.SetActive(false);
        }
        if (nextStageWindow != null)
        {
            nextStageWindow.SetActive(false);
        }
        if (storeWindow != null)
        {
            storeWindow.SetActive(false);
        }
        if (lifeWindow != null)
        {
            lifeWindow.SetActive(false);
        }
    }

}
