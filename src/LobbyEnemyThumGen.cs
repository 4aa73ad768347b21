/*
 * Shows the enemy thumbnails for the current stage after hiding all of them. It runs again on
 * every enable and whenever HomeEventHandler redraws.
 */
using UnityEngine;
using System.Collections.Generic;


public class LobbyEnemyThumGen : MonoBehaviour {
	public GameObject[] enemyThumbs;



	void OnEnable() {
		gen ();
	}

	public void gen () {
		hideAll ();
		int currStage = StageManager.instance.CurrentStage;

		// The thresholds match the stage bands used to pick enemy kinds; for example, stage 12
		// shows thumbnails 0, 1 and 2.
		if (currStage >= 0) {
			enemyThumbs [0].SetActive (true);
		} if (currStage >= 6) {
			enemyThumbs [1].SetActive (true);
		} if (currStage >= 11) {
			enemyThumbs [2].SetActive (true);
		} if (currStage >= 16) {
			enemyThumbs [3].SetActive (true);
		}
        
        List<int> bossInfo = StageManager.instance.getBossesIndex();
        if (bossInfo is List<int>)
            for (int i = 0; i < bossInfo.Count; i++) {
				// Boss indices are used directly as thumbnail indices, so enemyThumbs must be
				// longer than the largest boss index.
				enemyThumbs [bossInfo[i]].SetActive (true);
            }
	}

	void hideAll() {
		for (int i = 0; i < enemyThumbs.Length; i++) {
			enemyThumbs [i].SetActive (false);
		}
	}
	
}
