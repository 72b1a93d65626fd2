// Stand-in for the Tapjoy Android plug-in (an offer wall). The point balance starts at 0 and only
// a test's own call (Award) adds to it; getTapPoints reports it and spendTapPoints takes from it.
using System;
using UnityEngine;

public static class TapjoyAndroid
{
	static int balance;

	public static void init(string appId, string secretKey, bool enableLogging) { Debug.Log("[Tapjoy] init"); }
	public static void showOffers() { Debug.Log("[Tapjoy] offer wall shown"); }
	public static void getTapPoints() { TapjoyAndroidManager.UpdatePoints(balance); }

	public static void spendTapPoints(int points)
	{
		if (points <= balance)
			balance -= points;
		TapjoyAndroidManager.SpendResponse(balance.ToString());
	}

	internal static void Award(int points) { balance += points; }

	internal static void Reset()
	{
		balance = 0;
		TapjoyAndroidManager.Reset();
	}
}

public static class TapjoyAndroidManager
{
	public static event Action<string> getAwardPointsResponseEvent;
	public static event Action<int> getUpdatePointsEvent;
	public static event Action getDisplayAdResponseEvent;
	public static event Action<string> earnedTapPointsEvent;
	public static event Action videoCompleteEvent;
	public static event Action<string> getSpendPointsResponseEvent;

	internal static void UpdatePoints(int points) { getUpdatePointsEvent?.Invoke(points); }
	internal static void SpendResponse(string message) { getSpendPointsResponseEvent?.Invoke(message); }

	internal static void Reset()
	{
		getAwardPointsResponseEvent = earnedTapPointsEvent = getSpendPointsResponseEvent = null;
		getUpdatePointsEvent = null;
		getDisplayAdResponseEvent = videoCompleteEvent = null;
	}
}
