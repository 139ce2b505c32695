// Stand-in for the analytics plugins, not the plugins: LogEvent only logs the event.
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour {

	public static GoogleAnalyticsV4 instance;

	void Awake () {
		instance = this;
	}

	public void LogEvent (string category, string action, string label, long value) {
		Debug.Log("Analytics: " + category + ", " + action + ", " + label + ", " + value);
	}
}

public static class Analytics {
	public static object gua;
}
