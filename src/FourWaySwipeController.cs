using UnityEngine;

/// <summary>
/// Turns touch or left-mouse gestures into four direction events plus finger down and up events.
/// </summary>
public class FourWaySwipeController : MonoBehaviour
{


	//Only this class use this function.
	//We dont make this interface.
	public EventDelegate onLeftToRightSwipe;
	public EventDelegate onRightToLeftSwipe;
	public EventDelegate onDownToUpSwipe;
	public EventDelegate onUpToDownSwipe;
	public EventDelegate onFingerDown;
	public EventDelegate onFingerUp;


	public float maxSwipeTime = 0.5f;
	public float minSwipeDist = 50.0f;
	
	private bool isSwipe = false;
	private float fingerStartTime = 0.0f;
	private Vector2 fingerStartPos = Vector2.zero;
	private Vector2 direction = Vector2.zero;
	private Vector2 swipeType = Vector2.zero;
	
	private float gestureTime;
	private float gestureDist;


	/// <summary>
	/// Every active touch goes through the same shared start state, so a second finger's Began
	/// resets the first finger's swipe.
	/// </summary>
	void Update()
	{
		// check if the phone is iOS or Android
		if(UnityEngine.Input.touchCount > 0)
		{
			// get the touch
			Touch[] touches = Input.touches;
			
			// loop every finger
			for (int i = 0; i < touches.Length; i++)
			{
				// handle the touch input
				handleTouchInput(touches[i].position, touches[i].phase);
			}
		}
		// when there are no touches, use the mouse instead
		if(UnityEngine.Input.touchCount.Equals(0))
		{
			// if mouse button is down
			if(UnityEngine.Input.GetMouseButtonDown(0))
			{
				handleTouchInput(UnityEngine.Input.mousePosition, TouchPhase.Began);
			}
			
			// if mouse button is pressed
			if(UnityEngine.Input.GetMouseButton(0))
			{
				// The mouse never sends Stationary, so onFingerDown never fires from mouse input.
				handleTouchInput(UnityEngine.Input.mousePosition, TouchPhase.Moved);
			}
			
			// if mouse button is up
			if(UnityEngine.Input.GetMouseButtonUp(0))
			{
				handleTouchInput(UnityEngine.Input.mousePosition, TouchPhase.Ended);
			}
		}
	}

	void handleTouchInput(Vector2 position, TouchPhase touchPhase)
	{
		// handle the touch input
		switch(touchPhase)
		{
		case TouchPhase.Began:
			isSwipe = true;
			fingerStartTime = Time.time;
			fingerStartPos = position;
			break;
			
		// Stationary fires on each frame the finger rests, so onFingerDown can repeat many times
		// during one hold.
		case TouchPhase.Stationary:
			onFingerDown.Execute ();
			break;
			
		// A cancelled touch can never count as a swipe, but listeners still get finger up.
		case TouchPhase.Canceled:
			isSwipe = false;
			onFingerUp.Execute ();
			break;
			
		case TouchPhase.Ended:
			calculateSwipeDirection(position);
			onFingerUp.Execute ();
			break;
		}
	}

	void calculateSwipeDirection(Vector2 position)
	{
		// store the time used to swipe at this moment
		gestureTime = Time.time - fingerStartTime;
		// store the distance traveled by the finger
		gestureDist = (position - fingerStartPos).magnitude;
		
		// if the swipe is fast and strong enough
		if(isSwipeOccure())
		{
			calculateDirection(position);

			throwSwipeEvent();
		}
	}

	bool isSwipeOccure ()
	{
		// A swipe needs to last under maxSwipeTime seconds and travel over minSwipeDist pixels;
		// with the defaults, 0.3 s and 80 px counts.
		return isSwipe && gestureTime < maxSwipeTime && gestureDist > minSwipeDist;
	}

	void calculateDirection (Vector2 position)
	{
		//Calculate with separate Xswipe and Yswipe.
		direction = position - fingerStartPos;

		swipeType = Vector2.zero;

		// Equal x and y distances count as vertical.
		if (isHorizontalSwipe ()) {
			swipeType = Vector2.right * Mathf.Sign (direction.x);		
		} else {
			swipeType = Vector2.up * Mathf.Sign(direction.y);
		}
	}

	bool isHorizontalSwipe ()
	{
		return (TanMath.Abs(direction.x) > TanMath.Abs(direction.y));
	}

	/// <summary>
	/// calculateDirection sets only one axis, so at most one swipe event fires per gesture.
	/// </summary>
	void throwSwipeEvent ()
	{
		if (!swipeType.x.Equals(0)) {
			if(swipeType.x > 0) {
				onLeftToRightSwipe.Execute ();
			} else {
				onRightToLeftSwipe.Execute ();
			}
		}
		
		if (!swipeType.y.Equals(0)) {
			if(swipeType.y > 0) {
				onDownToUpSwipe.Execute ();
			} else {
				onUpToDownSwipe.Execute ();
			}
		}
	}
}
