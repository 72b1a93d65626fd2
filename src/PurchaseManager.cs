/*
 * Runs in-app purchases and grants their rewards. Instance creates a persistent GameObject holding
 * this manager and the billing manager and listener components. Start initialises billing and
 * subscribes to purchase events; purchases are attempted only after the billing-supported event
 * sets IABavailable. Purchase records the product id, and the success handler reads that id back
 * to grant coins, skips or a stage unlock, then saves PlayerPrefs.
 */
using UnityEngine;
using System.Collections.Generic;

using System.Diagnostics.CodeAnalysis;

using DallaVo;
 
//Base on code presented at Unite 2012 #StoreKitHacks

public class PurchaseManager : MonoBehaviour
{
	//IABManager classes needed
	public IABAndroidManager storeKitManager;
	
	public IABAndroidEventListener storeKitEventListener;
	bool IABavailable;
	
	public bool purchasedIAPBefore;
	
	private bool showActivityView = false, hideActivityView=false;
	
	/// <summary>
	/// Holds only the latest requested product, so the success handler grants whatever was
	/// requested last.
	/// </summary>
	string currentProductToBuy = string.Empty;
	
   	public readonly string productIdentifierSkip              	= "10skips";
	public readonly string productIdentifier10ThousandCoins 	= "10000coins";
				
	public readonly string productIdentifier75ThousandCoins	 	= "75000coins";
	public readonly string productIdentifier200ThousandCoins 	= "200000coins";
	public readonly string productIdentifier1Million		 	= "1000000coins";
	
	public readonly string productIdentifierStageUnlock			= "stagesunlocked";

	private static Dictionary<string,int> productPrices;
	
	static PurchaseManager mInstance = null;
	static readonly object _lock = new object();

	//Show the spinner an the IAP dialog confirmation box comes up on the screen
	public void ShowSpinner()
	{
		showActivityView = true;
	}

	public string PriceWithCurrencySymbol(string _productName)
	{
		return string.Empty;
	}

	public void Purchase (string _productName)
	{
		if (IABavailable)
		{
			currentProductToBuy = _productName;
			IABAndroid.purchaseProduct(_productName);
		}
		else
		{
			PlayerPrefs.Save();
		}
	}

	public string Price (string _productName)
	{
		return "...";
	}

	void Start ()
	{
		Debug.Log("Purchase Manager Started");
		
		IABAndroid.init("YOUR_GOOGLE_PLAY_LICENSE_PUBLIC_KEY");
		
		IABAndroid.startCheckBillingAvailableRequest();
		
		// Listen to all events for illustration purposes
		IABAndroidManager.purchaseSucceededEvent += purchaseSucceededEvent;
		IABAndroidManager.purchaseCancelledEvent += purchaseCancelledEvent;
		IABAndroidManager.purchaseRefundedEvent += purchaseRefundedEvent;
		IABAndroidManager.purchaseFailedEvent += purchaseFailedEvent;
		IABAndroidManager.billingSupportedEvent += x =>{
			// called when the billing check comes back so we know we can initiate purchases
			IABavailable = true;
		};

		var purchase = PlayerPrefs.GetString("BoughtAds");
		// GetString returns an empty string for a missing key, so this is true only when
		// "BoughtAds" holds text.
		purchasedIAPBefore = !(purchase == null || purchase.Length == 0);
	}


	void OnDestroy()
	{
		IABAndroidManager.purchaseSucceededEvent -= purchaseSucceededEvent;
		IABAndroidManager.purchaseCancelledEvent -= purchaseCancelledEvent;
		IABAndroidManager.purchaseRefundedEvent -= purchaseRefundedEvent;
		IABAndroidManager.purchaseFailedEvent -= purchaseFailedEvent;
	}

	void purchaseSucceededEvent(string message)
	{
		FlurryAndroid.logEvent(string.Format("Bought {0}", currentProductToBuy));
		
			// The case labels repeat the productIdentifier strings, so renaming an identifier
			// means changing its case too.
			switch(currentProductToBuy)
			{
				case "10skips":
						// AddSkips adds ten skips.
						SkipController.Instance.AddSkips();
						break;
				
				case "10000coins":
						CurrencyManager.AddCurrency(10000);
						break;

				case "75000coins":
						CurrencyManager.AddCurrency(75000);
						break;

				case "200000coins":
						CurrencyManager.AddCurrency(200000);
						break;

				case "1000000coins":
						CurrencyManager.AddCurrency(1000000);
						break;
			
				case "stagesunlocked":
						StageController.Instance.UnlockAllStages();
						break;
			}
			PlayerPrefs.Save();
	}

	void purchaseCancelledEvent( string message )
	{
		EtceteraAndroid.showAlert("Purchase", "Purchase cancelled ", "Ok" );
	}

	void purchaseRefundedEvent( string message )
	{
		EtceteraAndroid.showAlert("Purchase", "Purchase refunded", "Ok" );
	}

	void purchaseFailedEvent( string message )
	{
		EtceteraAndroid.showAlert("Purchase", "Purchase failed!", "Ok" );
	}	

    public static PurchaseManager Instance
    {
        get
        {
            // Checked outside the lock; the lock only wraps creation.
            if(mInstance == null)
            {
                lock(_lock)
                {
					Debug.Log("Purchase Manager Created");
					GameObject _go = new GameObject("PurchaseManager_ClassContainer");
					mInstance = _go.AddComponent<PurchaseManager>();
					// The billing manager and listener live on the same GameObject, so they share
					// its lifetime.
					mInstance.storeKitManager = _go.AddComponent<IABAndroidManager>();
					mInstance.storeKitEventListener = _go.AddComponent<IABAndroidEventListener>();
					
				}
			}
            return mInstance;
        }
    }
	
 	// Keep this object alive between scene loads.
    void Awake ()
    {
        // Keeps the container alive across scene loads, so the instance and its event
        // subscriptions survive scene changes.
        DontDestroyOnLoad( this );
    }
}
