/*
 * Closes the tutorial. If GameManager exists and doingTutorial is set, it first calls startGame
 * with 0 and clears the flag, so a later close won't start the game again.
 * hideTutorialAndShowPause then opens the pause window.
 */
using UnityEngine;

public class TutorialEventHandler : MonoBehaviour {

    public void hideTutorial()
    {
        if (GameManager.instance != null
            && GameManager.instance.doingTutorial.Equals(true))
        {
            GameManager.instance.startGame(0f);
            GameManager.instance.doingTutorial = false;
        }
        WindowManager.instance.hideAll();
        
    }
    public void hideTutorialAndShowPause()
    {
        hideTutorial();
        WindowManager.instance.show(WindowManager.PAUSE);
        
    }
}
