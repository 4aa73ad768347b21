/*
 * Shows and hides its own GameObject as a dialog. Showing pauses the game without the pause
 * window, and hiding restores the saved state, but only if show ran first.
 */
using UnityEngine;

public class DialogManager : MonoBehaviour {
	private bool isShowing;

	public void show () {
		isShowing = true;
		gameObject.SetActive (true);

		if (GameManager.instance != null) {
			GameManager.instance.pauseGame (true);	
		}

	}
	
	public void hide () {
		if(isShowing) {	
			if(GameManager.instance != null) {
				GameManager.instance.restoreGame();
			}
		
			gameObject.SetActive (false);
			isShowing = false;
		}

	}
}
