using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A tutorial overlay: show activates it, doneGuide hides a showing guide and runs onDone.
/// </summary>
public class VisualGuide : MonoBehaviour
{
	public List<EventDelegate> onDone = new List<EventDelegate>();

	public void show ()
	{
		gameObject.SetActive (true);
	}

	public void doneGuide ()
	{
		if (!gameObject.activeInHierarchy) {
			return;
		}
		gameObject.SetActive (false);
		for (int i = 0; i < onDone.Count; i++) {
			onDone[i].Execute ();
		}
	}
}
