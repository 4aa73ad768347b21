/*
 * Counts a value down from startValue by timeChangedUnit on each count call, and the TimeTicker
 * drives those calls. start and pause switch the ticker on and off. While labelUpdate is on, the
 * remaining time goes to the rolling number, or the label reads zero once the threshold is
 * reached. onTouchZero runs on every unpaused call at or below zero, not only the first.
 */
using UnityEngine;

// this script count down during a time and cal function to close window by time

public class CountDown : MonoBehaviour {
	
	public UILabel label;
	public QbRollingNumberFloat rollingNumber;
	
	public float startValue = 60.0f;
	public float timeChangedUnit = 0.05f;
	
	public float zero;
	public EventDelegate onTouchZero;
	
	public float currentTime;
	public TimeTicker timeTicker;

	private bool isPause;
	
	public bool labelUpdate =  true;
	
	void Start () {
		currentTime = startValue;
	}
	
	public void count(){
		if(!isPause){
			// With the defaults, about 1200 calls (60 / 0.05) bring the value from 60 down to
			// zero.
			currentTime -= timeChangedUnit;
			
			if(labelUpdate){
				
				if(currentTime <= zero){
					label.text = " 0.00";
					if(onTouchZero != null){
						onTouchZero.Execute();
					}
					
				}else if(currentTime > zero){
					rollingNumber.MoveToTime(0, currentTime);
				}
				
			}else{
				
				if(currentTime <= zero){
					if(onTouchZero != null){
						onTouchZero.Execute();
					}
				}
			}
		}
	}
	
	// control buttons
	public CountDown start(){
		isPause = false;
		timeTicker.start();
		return this;
	}
	
	/// <summary>
	/// Restores only the value and leaves the ticker and pause state as they are.
	/// </summary>
	public CountDown reset(){
		currentTime = startValue;
		return this;
	}
	
	public CountDown pause(){
		isPause = true;
		timeTicker.stop();
		return this;
	}
}
