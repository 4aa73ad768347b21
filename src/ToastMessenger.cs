using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A short message label that hides itself after showSec seconds.
/// </summary>
public class ToastMessenger : MonoBehaviour
{
	public static ToastMessenger instance { get; set; }

	public UILabel label;
	public float showSec = 2f;

	// Messages given to toastOnce during this run.
	private static List<string> toastedOnce = new List<string>();

	void Awake ()
	{
		if (instance == null) {
			instance = GetComponent<ToastMessenger> ();
		}
	}

	/// <summary>
	/// Shows the translation of message, or message itself when it has none.
	/// </summary>
	public void toast (string message, string soundName)
	{
		string translated = LanguageManager.instance == null ? string.Empty : LanguageManager.instance.translate (message);
		toastWithOutLocalize (string.IsNullOrEmpty (translated) ? message : translated, soundName);
	}

	public void toastWithOutLocalize (string message, string soundName)
	{
		label.text = message;
		label.gameObject.SetActive (true);
		SoundManager.instance.playEffect (soundName, false, false);

		CancelInvoke ("hide");
		Invoke ("hide", showSec);
	}

	public void toastOnce (string message, string soundName)
	{
		if (toastedOnce.Contains (message)) {
			return;
		}
		toastedOnce.Add (message);
		toast (message, soundName);
	}

	private void hide ()
	{
		label.gameObject.SetActive (false);
	}
}
