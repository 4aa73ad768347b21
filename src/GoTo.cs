/*
 * Loads targetScene on Start when goOnStart is set, either directly or asynchronously.
 */
using UnityEngine;
using System.Collections;

public class GoTo : MonoBehaviour {

	public string targetScene;
	public bool isAsync;
	public float loadSec;
	public bool goOnStart = true;
	AsyncOperation async;

	void Start(){
		if( goOnStart )
		{
			if( isAsync ) StartCoroutine( loadSceneAsync() );
			else Application.LoadLevel( targetScene );
		}
	}

	IEnumerator loadSceneAsync(){
		async = Application.LoadLevelAsync( targetScene );
		// Activation is held back until loadSec seconds pass while loading goes on; with loadSec 0
		// the scene activates at once.
		async.allowSceneActivation = false;
		if( !loadSec.Equals( 0.0f ) )
		{
			yield return new WaitForSeconds( loadSec );
			async.allowSceneActivation = true;
		}else{
			async.allowSceneActivation = true;
		}
	}
}
