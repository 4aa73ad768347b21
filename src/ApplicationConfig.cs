/*
 * Sets the application's target frame rate to the inspector's targetFrame value at Start.
 */
using UnityEngine;

public class ApplicationConfig : MonoBehaviour {

	public int targetFrame;

	void Start ()
	{
		Application.targetFrameRate = targetFrame;
	}
}
