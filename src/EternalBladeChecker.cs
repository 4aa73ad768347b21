/*
 * On Awake, sets pref magic22 to 1 and reports achievement 6 at 100; isLegendThreeUnlocked returns
 * true, so this happens on every Awake.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class EternalBladeChecker : MonoBehaviour {


    void Awake() {
        ifGetAllLegendThenUnleashedEternalBlade();
    }

    void ifGetAllLegendThenUnleashedEternalBlade() {
		if (isLegendThreeUnlocked()) {
			PrefManager.instance.setIntValue ("magic22", 1);
            SocialPlatformManager.Instance.ReportAchievementProgress(6, 100);
		}
    }

    bool isLegendThreeUnlocked() {
		return true;
    }
	
}
