//Code to manage ads through NADS

using UnityEngine;

public class AdManager : MonoBehaviour {
    private AdMobAndroidManager adMobManager;
	private AdMobAndroidEventListener adMobEventListener;
		
	/// <summary>
	/// hasInitialized is static and is only read here through GetInit.
	/// </summary>
	private static bool hasInitialized = false;
	private static AdManager mInstance = null;
    private static object _lock = new object();
	
    public static void InitializeAds(float xPos, float yPos) {
    }

	public static bool GetInit() {
		return hasInitialized;
	}
	
	public static void Pause() {
		if(PurchaseManager.Instance.purchasedIAPBefore)
			return;
	}
	
	public static void Resume() {
		// When the player has bought before, or the BoughtAds check matches, the banner is hidden
		// and destroyed instead of shown; otherwise it is unhidden and reloaded with refreshAd.
		if(PurchaseManager.Instance.purchasedIAPBefore || PlayerPrefs.GetString("BoughtAds") == null) {
			AdMobAndroid.hideBanner(true);
			AdMobAndroid.destroyBanner();
			return;
		}
		AdMobAndroid.hideBanner(false);
		AdMobAndroid.refreshAd();
	}

    /// <summary>
    /// The same purchase check as Resume runs first, so a request to show the banner still hides
    /// and destroys it for a purchaser.
    /// </summary>
    public static void SetHidden(bool value){
		if(PurchaseManager.Instance.purchasedIAPBefore || PlayerPrefs.GetString("BoughtAds") == null) {
			AdMobAndroid.hideBanner(true);
			AdMobAndroid.destroyBanner();
			return;
		}
		AdMobAndroid.hideBanner(value);
    }
	
	/// <summary>
	/// The first access builds one container GameObject holding AdManager and the AdMob manager and
	/// listener components, then hides the banner, so ads stay hidden until Resume or
	/// SetHidden(false) shows them.
	/// </summary>
	public static AdManager Instance
    {
        get
        {
            if (mInstance == null) {
                lock (_lock) {
					Debug.Log("AdManager Created");
                    GameObject containerObject = new GameObject("AdManager_ClassContainer");
                    mInstance = containerObject.AddComponent<AdManager>();
					mInstance.adMobManager = containerObject.AddComponent<AdMobAndroidManager>();
					mInstance.adMobEventListener = containerObject.AddComponent<AdMobAndroidEventListener>();
					AdMobAndroid.hideBanner(true);
                }
            }
            return mInstance;
        }
    }
	
	/// <summary>
	/// The object behind mInstance survives scene loads, so the cached instance stays valid after a
	/// scene change.
	/// </summary>
	void Awake() {
        DontDestroyOnLoad(this);
    }
}
