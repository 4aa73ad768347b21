/*
 * Holds a private updateList method with an empty body.
 */
using UnityEngine;

public class MagicList : MonoBehaviour {

    void updateList() {
    }
	

    
}
