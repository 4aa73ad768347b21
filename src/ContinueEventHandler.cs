/*
 * Reloads the current scene so the level starts over.
 */
using UnityEngine;

public class ContinueEventHandler : MonoBehaviour {

    void Start()
    {
    }

	public void restartGame()
    {
        Application.LoadLevel(Application.loadedLevel);
    }
}
