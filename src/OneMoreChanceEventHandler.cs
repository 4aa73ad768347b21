/*
 * Buttons for the continue offer: endGame hands off to GameManager.endGame, and continueGame goes
 * through showRewardVideo.
 */
using UnityEngine;

public class OneMoreChanceEventHandler : MonoBehaviour {

	public void continueGame()
    {
        showRewardVideo();
    }
    public void showRewardVideo()
    {
    }

    public void endGame()
    {
        GameManager.instance.endGame();
    }
}
