/*
 * Passes Percent error messages to Unity's error log through Debug.LogError.
 */
using UnityEngine;

namespace Percent {
	public class Logger {

		internal static void error (string message) {
			Debug.LogError (message);
		}
	}
}
