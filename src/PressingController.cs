/*
 * Repeats throwEventTo and onThrow while a finger is held. A coroutine ticks every 0.01 seconds
 * and adds TICK plus accelerateEvent to a counter; fingerDown and fingerUp set the held flag.
 */
using UnityEngine;
using System.Collections;

public class PressingController : MonoBehaviour {
	/*
	 * Update every 1/100 second.
	 * Almost 0.1 second delay.
	 * */

	private const float TICK = 0.01f;
	private const string THROW_PRESS_EVENT = "throwPressEvent";

	public EventDelegate throwEventTo;
	public EventDelegate onThrow;
	public float eventThrowInterval = 0.2f;

	//Accelerating input event. 
	[Header ("---------------------- Accelerating input event ----------------------")]
	[Tooltip ("If want Accelerating input event then set above zero")]
	[Range (0, 1)]
	public float accelerateEvent;

	public float accelerateAfter = 6;
	public bool startOnWake = true;
	
	private bool isFingerDown = false;
	private WaitForSeconds wait;
	private float acceleratedThrowInterval;
	private float timeCounter;

	void Start () {
		if (startOnWake) {
			start();
		}

		acceleratedThrowInterval = eventThrowInterval;
	}

	IEnumerator throwPressEvent ()
	{
		wait = new WaitForSeconds (TICK);

		while (true) {
			if (isFingerDown && timeCounter >= eventThrowInterval) {
				throwEventTo.Execute ();
				onThrow.Execute ();

				timeCounter = 0;
			}

			// With accelerateEvent 0 and an interval of 0.2, an event fires every 20 ticks. The
			// counter keeps growing while no finger is down, so a press after a pause fires on the
			// next tick.
			timeCounter += TICK + accelerateEvent;

			yield return wait;
		}
	}

	public void fingerDown ()
	{
		if(accelerateEvent > 0) {
			throwEventTo.Execute ();		
			onThrow.Execute();

			// When accelerating, the first event fires at once and the negative counter delays the
			// next. With accelerateEvent 0.09 the counter gains 0.1 per tick, so it climbs from -6
			// to 0.2 in about 62 ticks, then fires about every 2 ticks.
			timeCounter = -accelerateAfter;
		}
		isFingerDown = true;

		acceleratedThrowInterval = eventThrowInterval;
	}
	
	public void fingerUp ()
	{
		isFingerDown = false;
	}
	
	public void start ()
	{
		StartCoroutine (THROW_PRESS_EVENT);
	}
	
	public void stop ()
	{
		// Stopping by name only stops a coroutine started by the same name, as start does.
		StopCoroutine (THROW_PRESS_EVENT);
	}
}
