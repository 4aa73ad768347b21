/*
 * On start, unless slot2 holds -2, sets didVisualGuide to 9 and deactivates its own GameObject.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
public class PreventTutorialBug : MonoBehaviour {
	void Start(){
		checkBug ();
	}
	private void checkBug(){
		bool isDefaultSlot = PrefManager.instance.getIntValue ("slot2").Equals (-2) ? false : true;
		if (isDefaultSlot) {
			PrefManager.instance.setIntValue("didVisualGuide",9);
			this.gameObject.SetActive(false);
		}
	}
}
