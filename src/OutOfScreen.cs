/*
 * Checks targetTransform on a coroutine and fires onOutOfBoundary once it leaves the visible area
 * plus margin; with shotOnce, checking stops after the first hit.
 */
using UnityEngine;
using System.Collections;

public class OutOfScreen : MonoBehaviour {

	private const string CHECK_BOUNDARY = "checkOutOfBoundary";
	public EventDelegate onOutOfBoundary;
	public Transform targetTransform;
	private float boundaryX;
	private float boundaryY;
	public float margin = 1.0f;
	public float checkFrequencySec = 0.05f;
	public bool startCheckOnStart = true;
	public bool shotOnce = true;

	void Start() 
	{
		// value : World point width for check whether collide or not 
		Vector2 worldPoint = Camera.main.ScreenToWorldPoint( new Vector2(Screen.width, Screen.height) );
		// The test uses ±boundary, treating the view as centred on world origin: top-right corner
		// (5, 3) with margin 1 flags x outside ±6 or y outside ±4.
		boundaryX = worldPoint.x + margin;
		boundaryY = worldPoint.y + margin;
		if( startCheckOnStart ) StartCoroutine( CHECK_BOUNDARY );
	}

	IEnumerator checkOutOfBoundary() 
	{
		// checkFrequencySec is read once per coroutine start.
		WaitForSeconds wait = new WaitForSeconds( checkFrequencySec );
		while( true )
		{
			if( isOutOfBoundary() )
			{
				onOutOfBoundary.Execute();
				if( shotOnce ) stopCheck();
			}
			yield return wait;
		}
	}

	bool isOutOfBoundary()
	{
		if( boundaryX < targetTransform.position.x || targetTransform.position.x < -boundaryX ) return true;
		if( boundaryY < targetTransform.position.y || targetTransform.position.y < -boundaryY ) return true;
		return false;
	}

	public void startCheck()
	{
		// Started by name so that StopCoroutine by name in stopCheck can stop it.
		StartCoroutine( CHECK_BOUNDARY );
	}

	public void stopCheck()
	{
		StopCoroutine( CHECK_BOUNDARY );
	}
}
