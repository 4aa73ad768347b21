/*
 * Runs every callback in callBacks when the chosen lifecycle event happens: enable, disable, app
 * pause (SOFT_CLOSE) or resume (BROUGHT_UP).
 */
using UnityEngine;

public class LifeCycleEventTrigger : MonoBehaviour {

	public LifeCycleEvent eventType;
	public EventDelegate[] callBacks;

	void OnEnable(){
		if( eventType.Equals( LifeCycleEvent.ENABLE ) ) executeCallBack();
	}

	/// <summary>
	/// pauseStatus true means the app is pausing, false that it is resuming.
	/// </summary>
	void OnApplicationPause( bool pauseStatus ){
		if( pauseStatus )
		{
			if( eventType.Equals( LifeCycleEvent.SOFT_CLOSE ) ) executeCallBack();
		}else{
			if( eventType.Equals( LifeCycleEvent.BROUGHT_UP ) ) executeCallBack();
		}
	}
	
	void OnDisable(){
		if( eventType.Equals( LifeCycleEvent.DISABLE ) ) executeCallBack();
	}

	void executeCallBack(){
		for( int i = 0 ; i < callBacks.Length ; i ++ )
		{
			callBacks[i].Execute();
		}
	}
}
