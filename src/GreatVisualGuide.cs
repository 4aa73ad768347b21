/*
 * 2.5 seconds after Start, stores didVisualGuide as 3, starts the game through GameManager, and
 * hides this object.
 */
using UnityEngine;

using CodeStage.AntiCheat.ObscuredTypes;

public class GreatVisualGuide : MonoBehaviour {

	// Use this for initialization
	void Start () {
        Invoke("startGame", 2.5f);
	}

    void startGame() {
        ObscuredPrefs.SetInt("didVisualGuide", 3);
        GameManager.instance.startGame();
        gameObject.SetActive(false);
    }
}
