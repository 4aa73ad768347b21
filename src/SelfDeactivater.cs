/*
 * Turns its GameObject off `after` seconds after each enable, optionally moving it first under the
 * object tagged parentTag.
 */
using UnityEngine;

public class SelfDeactivater : MonoBehaviour {

	private const string DEACTIVATE = "deactivate";
	public float after;
	public bool isReturnParent;
	public string parentTag;
	private Transform parentTrans;
	public bool startOnEnable = true;

	private GameObject thisGameObject;
	private Transform thisTrans;

	void Awake()
	{
		thisGameObject = gameObject;
		thisTrans = transform;
	}

	/// <summary>
	/// Each enable schedules one deactivation after the given seconds, when startOnEnable is set.
	/// </summary>
	protected virtual void OnEnable(){
		if( startOnEnable )
			Invoke( DEACTIVATE, after );
	}

	public void deactivate(){
		if( isReturnParent ){
			// Reparenting happens before deactivation; if no object has parentTag, the parent
			// stays as it is.
			returnParent();
		}
		gameObject.SetActive( false );
	}

	public void returnParent()
	{
		GameObject obj = GameObject.FindGameObjectWithTag( parentTag );
		if( obj != null )
		{
			parentTrans = GameObject.FindGameObjectWithTag( parentTag ).transform;
			thisTrans.parent = parentTrans;
		}
	}
}
