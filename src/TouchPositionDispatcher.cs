using UnityEngine;

public class TouchPositionDispatcher : MonoBehaviour {
	public EventDelegate[] onTouch;

	void Update() {
		#if UNITY_ANDROID || UNITY_IOS 
		// check if the phone is iOS or Android
		if(UnityEngine.Input.touchCount > 0)
		{
			// get the touch
			Touch [] touches = Input.touches;
		}
		
		// no mobile touches available, it could be on editor or a different device
		if(UnityEngine.Input.touchCount.Equals(0))
		{

		}
		#endif
	}


}
