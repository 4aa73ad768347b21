/*
 * Drives three NGUI tweens for transitions: a scene fade-in played at Start, a scene fade-out and
 * a tab fade. Each play method activates the tween's object, rewinds it and plays it forward. The
 * fade-in and tab end callbacks hide their overlays again. The fade-out end callback shows the
 * loading object and leaves its overlay up.
 */
using UnityEngine;

public class SceneAnimationManager : MonoBehaviour {
	
	public UITweener fadeIn;
	public UITweener fadeOut; 
	public GameObject loading;
	public UITweener fadeTab;

	void Start(){
		fadeInScene ();
	}

	// fadeIn animation
	public void fadeInScene(){
		fadeIn.gameObject.SetActive (true);
		fadeIn.ResetToBeginning ();
		fadeIn.PlayForward ();
	}
	
	public void onFadeInEnd(){
		fadeIn.gameObject.SetActive (false);
	}
	// fadeOut animation
	public void fadeOutScene(){
		fadeOut.gameObject.SetActive (true);
		fadeOut.ResetToBeginning ();
		fadeOut.PlayForward ();
	}
	
	public void onFadeOutEnd(){
		loading.SetActive (true);
	}

	// fadeIn animation
	public void fadeInTab(){
		fadeTab.gameObject.SetActive (true);
		fadeTab.ResetToBeginning ();
		fadeTab.PlayForward ();
	}

	public void onfadeInTabEnd(){
		fadeTab.gameObject.SetActive (false);
	}
}
