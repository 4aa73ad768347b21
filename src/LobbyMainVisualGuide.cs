/*
 * Deactivates itself in Awake when the didVisualGuide pref holds any nonzero value, so the guide
 * stays hidden once that pref is set.
 */
using UnityEngine;

public class LobbyMainVisualGuide : MonoBehaviour {

    public LobbyMainVisualGuide() {
    }

    void Awake() {
        bool did = (PrefManager.instance.getIntValue("didVisualGuide").Equals(0))
                ? false : true;
        if (did) {
            gameObject.SetActive(false);
        }

    }

    
}
