/*
 * Forwards debug and warning messages unchanged to Unity's Debug log.
 */
using UnityEngine;

public static class Log {

	public static void Debug(object message) {
		UnityEngine.Debug.Log(message);
	}

	public static void Warn(object message) {
		UnityEngine.Debug.LogWarning(message);
	}
}
