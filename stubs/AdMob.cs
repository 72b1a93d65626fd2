// Stand-in for the AdMob Android plug-in (an ad network): it keeps the banner's state and prints
// each change. The manager and the event listener are plain components.
using UnityEngine;

public static class AdMobAndroid
{
	public static bool bannerHidden { get; private set; }
	public static bool bannerDestroyed { get; private set; }

	public static void hideBanner(bool hide)
	{
		if (bannerHidden != hide)
			Debug.Log(hide ? "[AdMob] banner hidden" : "[AdMob] banner shown");
		bannerHidden = hide;
	}

	public static void destroyBanner()
	{
		if (!bannerDestroyed)
			Debug.Log("[AdMob] banner destroyed");
		bannerDestroyed = true;
	}

	public static void refreshAd() { Debug.Log("[AdMob] banner refreshed"); }

	internal static void Reset() { bannerHidden = bannerDestroyed = false; }
}

public class AdMobAndroidManager : MonoBehaviour {}

public class AdMobAndroidEventListener : MonoBehaviour {}
