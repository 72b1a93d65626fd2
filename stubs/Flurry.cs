// Stand-in for the Flurry analytics Android plug-in: sessions and events are printed.
using UnityEngine;

public static class FlurryAndroid
{
	public static void onStartSession(string apiKey) { Debug.Log("[Flurry] session started"); }
	public static void onEndSession() { Debug.Log("[Flurry] session ended"); }
	public static void logEvent(string eventName) { Debug.Log("[Flurry] " + eventName); }
}
