using UnityEngine;


public class InitApp : MonoBehaviour 
{	
	// Use this for initialization
	void Start () 
	{  

		// Reading Instance forces the purchase manager into existence at launch.
		PurchaseManager tmpManager = PurchaseManager.Instance;

		//If they have not bought ads already, show them
		if( string.IsNullOrEmpty(PlayerPrefs.GetString("BoughtAds")) )
		{
		AdManager tmpAdManager = AdManager.Instance;
		}

		FlurryAndroid.onStartSession("YOUR_FLURRY_API_KEY");
		
	}

	void StartGame()
	{
		Application.LoadLevel("LoadLevelScene");
	}

}
