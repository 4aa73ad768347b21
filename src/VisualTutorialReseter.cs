/*
 * On Awake, sets the prefName PlayerPrefs key to 9 unless it is 0 or absent.
 */
using UnityEngine;

public class VisualTutorialReseter : MonoBehaviour {

	public string prefName;

	void Awake(){
		if (!PlayerPrefs.GetInt (prefName, 0).Equals(0)) {
			PlayerPrefs.SetInt (prefName, 9);
		}
	}

}
