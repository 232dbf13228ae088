// Stand-in for Unity Analytics and Unity's Social API: no service; each call prints what it would send.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Analytics {
	public static class Analytics {
		public static void CustomEvent(string customEventName, IDictionary<string, object> eventData) {
			Debug.Log("Analytics event " + customEventName + (eventData == null ? "" : " {" + string.Join(", ", eventData.Select(p => p.Key + ": " + p.Value)) + "}"));
		}
	}
}

namespace UnityEngine {
	public static class Social {
		public static void ReportProgress(string achievementID, double progress, Action<bool> callback) {
			Debug.Log("Achievement " + achievementID + " at " + progress + "%");
			callback(true);
		}
	}
}
