using UnityEngine;
using DallaVo;

public class TapjoyManagerScript : MonoBehaviour {

	/// <summary>
	/// Last reported balance. It is also kept in "TapJoySpend" so an award survives if the app
	/// stops before the spend response.
	/// </summary>
	private int coins;

	void Start ()
	{
		TapjoyAndroid.init("YOUR_TAPJOY_APP_ID", "YOUR_TAPJOY_SECRET_KEY", true);
		
		TapjoyAndroidManager.getAwardPointsResponseEvent += getAwardPointsResponseEvent;
		TapjoyAndroidManager.getUpdatePointsEvent += getUpdatePointsEvent;
		TapjoyAndroidManager.getDisplayAdResponseEvent += getDisplayAdResponseEvent;
		TapjoyAndroidManager.earnedTapPointsEvent += earnedTapPointsEvent;
		TapjoyAndroidManager.videoCompleteEvent += videoCompleteEvent;
		TapjoyAndroidManager.getSpendPointsResponseEvent += getSpendPointsResponseEvent;
		
		// This is called to update the users current points available to them. The result returns using the getSpendPointsResponseEvent event
		TapjoyAndroid.spendTapPoints(0);
	}
	
	void getAwardPointsResponseEvent(string thing)
	{
		Debug.Log("getAwardPointsResponseEvent Fired with message: " + thing);
	}
	
	void getUpdatePointsEvent(int points)
	{
		coins = points;
		Debug.Log("getUpdatePointsEvent Fired with int: " + points);
		// Written before the spend request, so the amount can be recovered from PlayerPrefs in a
		// later session.
		PlayerPrefs.SetInt("TapJoySpend",coins);
		//when updating the point total, we save the total to the users tap points record.
		//this tells the tap points web server to update the users record to this point total
		TapjoyAndroid.spendTapPoints(points);
	}
	
	void getDisplayAdResponseEvent()
	{
		Debug.Log("getDisplayAdResponseEvent Fired");
	}
	
	void earnedTapPointsEvent(string obj)
	{
		Debug.Log("earnedTapPointsEvent Fired with message: " + obj);
	}

	void videoCompleteEvent()
	{
		Debug.Log("videoCompleteEvent Fired");
		//tapjoy says to call this to get the updated balance
		TapjoyAndroid.getTapPoints();
	}

	void getSpendPointsResponseEvent( string obj )
	{
		Debug.Log( "getSpendPointsResponseEvent Fired with message: " + obj );
		// Points reported this session come first. Otherwise an amount saved in an earlier session
		// is credited.
		if(coins > 0){
			CurrencyManager.AddCurrency(coins);
			EtceteraAndroid.showAlert("You've earnt coins!", "You have added " +coins+" into the crazy copter bank", "Thanks" );
			// Cleared after crediting, so the same points are not added again from PlayerPrefs.
			PlayerPrefs.SetInt("TapJoySpend",0);
		}
		else if(PlayerPrefs.GetInt("TapJoySpend") > 0){
			//for the case where we've earnt coins but have left the loop
			int savedCoins = PlayerPrefs.GetInt("TapJoySpend");
			CurrencyManager.AddCurrency(savedCoins);
			EtceteraAndroid.showAlert("You've earnt coins!", "You have added " +savedCoins+" into the crazy copter bank from previous tapjoy session", "Thanks" );
			PlayerPrefs.SetInt("TapJoySpend",0);
		}
		// Flushes the new balance and the cleared pending value together.
		PlayerPrefs.Save();
	}
	
	void OnDestroy()
	{
		// Remove event handlers
		TapjoyAndroidManager.getAwardPointsResponseEvent -= getAwardPointsResponseEvent;
		TapjoyAndroidManager.getUpdatePointsEvent -= getUpdatePointsEvent;
		TapjoyAndroidManager.getDisplayAdResponseEvent -= getDisplayAdResponseEvent;
		TapjoyAndroidManager.earnedTapPointsEvent -= earnedTapPointsEvent;
		TapjoyAndroidManager.videoCompleteEvent -= videoCompleteEvent;
		TapjoyAndroidManager.getSpendPointsResponseEvent -= getSpendPointsResponseEvent;
	}

	public void ShowOffer()
	{
		TapjoyAndroid.showOffers();
	}

	void OnApplicationPause(bool pause)
	{
		// Stays true while paused and is turned off again on resume.
		Application.runInBackground = true;
		//when the app resumes, refresh the points
		if(pause == false){
			Application.runInBackground = false;
			// Asks for the balance on resume, so points earned outside the app are picked up.
			TapjoyAndroid.getTapPoints();
		}
	}
}
