/*
 * Activates every target when this object is enabled, or deactivates them all when it is disabled,
 * according to the two flags.
 */
using UnityEngine;

public class Together : MonoBehaviour {

	public GameObject[] target;
	public bool activeTogether;
	public bool deactiveTogether;

	void OnEnable(){
		if( activeTogether )
			for( int i = 0; i < target.Length; i ++ )
				target[i].SetActive( true );
	}

	void OnDisable(){
		if( deactiveTogether )
			for( int i = 0; i < target.Length; i ++ )
				target[i].SetActive( false );
	}
}
