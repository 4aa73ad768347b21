/*
 * Runs the onTick delegates on a coroutine every tickInterval seconds, after an optional
 * startDelay. It starts on Awake or OnEnable according to the flags and stops on OnDisable. isStop
 * keeps a second coroutine from starting. With sleepPerTick set it pauses sleepSec once the
 * counter reaches that value. With tickOnlyGameIdle, delegates run only while GameManager reports
 * the idle state.
 */
using UnityEngine;
using System.Collections;

public class TimeTicker : MonoBehaviour
{
	private const string FUNC_TICK = "tick";

	#region TickInterval property.
	[SerializeField]
	private float tickInterval;
	public float TickInterval
	{
		set
		{
			tickInterval = value;
			// The coroutine caches its waits at start, so a new interval only applies through this
			// restart.
			stop();
			start();
		}
	}
	#endregion

	public EventDelegate[] onTick;

	public bool startOnEnable = true;
	public bool startOnWake = false;
	public bool tickOnlyGameIdle = true;
	public float startDelay;
	public float sleepSec;
	public float sleepPerTick = -1.0f;
	[HideInInspector]
	public bool isStop = true;
	private float tickCounter;

	void Awake(){
		if( startOnWake ) start();
	}

	void OnEnable() {
		if( startOnEnable )
			start();
	}

	void OnDisable(){
		stop();
	}
	
	IEnumerator tick()
	{

		// Both waits are built once per start, so later changes to sleepSec need a restart.
		WaitForSeconds wait = new WaitForSeconds( tickInterval );
		WaitForSeconds waitSleep = new WaitForSeconds( sleepSec );
		if( !startDelay.Equals(0.0f))
			yield return new WaitForSeconds( startDelay );

		while( !isStop )
		{
			// -1 disables sleeping; with interval 0.5, two delegates and sleepPerTick 3, each pass
			// adds 1.0, so the ticker sleeps after three passes and resets the counter.
			if( sleepPerTick.Equals( -1.0f ) || tickCounter < sleepPerTick )
			{
				if ( tickOnlyGameIdle )
				{
					// When the game isn't idle, nothing runs and the counter doesn't grow, but the
					// wait still happens.
					if( null != GameManager.instance && GameManager.instance.isGameStateIdle() && onTick != null ) {
						for (int i = 0; i < onTick.Length; i++) {
							tickCounter += tickInterval;
							onTick[i].Execute();
						}
					}
				}else
				{
					for (int i = 0; i < onTick.Length; i++) {
						tickCounter += tickInterval;
						onTick[i].Execute();
					}
				}
				yield return wait;
			}else
			{
				tickCounter = 0.0f;
				yield return waitSleep;
			}
		}

	}

	public void stop()
	{
		if( !isStop )
		{
			isStop = true;
			// StopCoroutine by name matches the StartCoroutine by name in start.
			StopCoroutine( FUNC_TICK );
		}
	}

	public void start()
	{
		// Guarded so a second start doesn't launch a second tick coroutine; while inactive no
		// coroutine can run, so the ticker stays stopped and OnEnable starts it.
		if( isStop && gameObject.activeInHierarchy )
		{
			isStop = false;
			tickCounter = 0.0f;
			StartCoroutine( FUNC_TICK );
		}
	}
}
