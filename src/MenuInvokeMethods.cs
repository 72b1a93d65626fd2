/*
 * Holds the actions behind the game's menus and panels. Scene changes go through StageController:
 * a method stores the target scene there and then loads LoadLevelScene. Panel changes go through
 * UIPanelManager, and the in-game panels choose between WinPanal and LosePanal from the Helecopter
 * that SetMenuMethodsStuff passes in, so that call must come first. Alert handlers are subscribed
 * just before an alert is shown and remove themselves whatever was pressed. Start caches the level
 * and stage from StageController, and NextLevel and GoToNextStage work from those cached values.
 */
using UnityEngine;
using System.Collections;
using System;

public class MenuInvokeMethods : MonoBehaviour {

    private Ending m_endingScript;
    private Helecopter m_heleScript;

    //UI Elements
    public GameObject m_landingText;
    public string m_levelStage;
    public int m_levelIdx;
    private GameObject m_gameContainer;

    //Level/stage vars
    private int m_currentLevel;
    private int m_currentStageIdx;
    private int m_maxLevel;
    private string m_currentStageName;

    //In game UI
    public bool m_Landing = false;
    private float m_rotateX;
    private float m_rotateY;
    /// <summary>
    /// Accelerometer x reading taken once in Start.
    /// </summary>
    private float m_origRotation;

    //Loading
    public GameObject m_loadingImage;

    //BubbleShield
    private bool m_bubbleBought;

    //Bubble Shield UI
    public GameObject m_panelManagerObj;
    private UIPanelManager m_panelManager;
    public GameObject m_playerAccountObj;
    private SpriteText m_playerAccount;

    //Stage change animation
    public GameObject m_ChangeStageAnim;

    //ChangeButtons
    public UIButton m_soundOnButton;
    public UIButton m_soundOffButton;

    //social media 
    public SocialMediaScript m_social;

    void Start()
    {
        m_currentLevel = StageController.Instance.CurrentLevel;
        m_currentStageName = StageController.Instance.GetCurrentStageName();
        // With MaxLevelnum 10 this holds 9, the last 0-based level index.
        m_maxLevel = StageController.Instance.MaxLevelnum - 1; //Stored as length - 1
        m_currentStageIdx = StageController.Instance.CurrentStage;

        m_bubbleBought = DallaVo.ShopController.Instance.purchasedItem("BubbleShield").purchased;

        m_panelManager = m_panelManagerObj.GetComponent<UIPanelManager>();
        // The account text object is optional here; BringinBubble writes the coin balance into it.
        if (m_playerAccountObj)
        {
            m_playerAccount = m_playerAccountObj.GetComponent<SpriteText>();
        }

        m_origRotation = Input.acceleration.x;

        if(m_ChangeStageAnim)
        {
            // Plays the sprite animation whose index matches the current stage.
            m_ChangeStageAnim.GetComponent<PackedSprite>().PlayAnim(StageController.Instance.CurrentStage);
        }

        //Get rid of the top banner 
        if(m_topBanner)
        {
            // Every child of the banner needs a renderer, since each one is switched off.
            foreach(Transform child in m_topBanner.transform)
            {
                child.renderer.enabled = false;
            }
        }

        //Make sure time is playing
        if(Time.timeScale < 1)
        {
            // Time scale carries across scene loads, so a scene left while paused by Pause would
            // otherwise open frozen.
            Time.timeScale = 1;
        }

        //Hide ad when on main menu
        if(StageController.Instance.GetSceneToLoad() == "MainMenu")
        {
            DestroyAd();
        }
    }

    /// <summary>
    /// Awake runs before Start. Besides hiding the ad now, it starts a coroutine that hides the ad
    /// again one second later. The coroutine is started by its name, so renaming DestroyAds breaks
    /// this call.
    /// </summary>
    void Awake()
    {
        //Hide ad when on main menu and cant get it to work in start
        if(StageController.Instance.GetSceneToLoad() == "MainMenu")
        {
            DestroyAd();
            StartCoroutine("DestroyAds");
        }
    }

    private IEnumerator DestroyAds()
    {
        yield return new WaitForSeconds(1);

        Debug.Log("Off to destroy ad in co routine");

        DestroyAd();
    }

    public void ShareIngameEmail()
    {
        // The level is sent 1-based, so index 0 is shared as "1".
        m_social.GameShareEmail(StageController.Instance.GetCurrentStageName(),(StageController.Instance.CurrentLevel+1).ToString(),StageController.Instance.GetCurrentBestTime().ToString());
    }

    //Setup external game stuff into this script
    public void SetMenuMethodsStuff(GameObject _container, Helecopter _hele, Ending _ending)
    {
        m_gameContainer = _container;
        m_heleScript = _hele;
        m_endingScript = _ending;
    }

    //Close pause menu
    public void CloseButton()
    {
        // CloseButton and BackButton do the same thing: they clear the panels at once and return
        // to the win or lose panel according to WinScreen.
        m_panelManager.DismissImmediate();
        if (m_heleScript.WinScreen == true)
        {
            m_panelManager.BringIn("WinPanal");
        }
        else
        {
            m_panelManager.BringIn("LosePanal");
        }

    }

    //Just make sure this isnt rendering
    void Update()
    {
        // The loading image is deactivated on every frame, so it stays hidden whatever turns it
        // on.
        if (m_loadingImage)
        {
            m_loadingImage.active = false;
        }

        //Adjust sound on button display
        if (m_soundOnButton && m_soundOffButton)
        {
            // Read as CameraScript applies it: 0, as a missing key reads, means sound on.
            bool soundOn = PlayerPrefs.GetInt("SoundOn") == 0;
            if (soundOn)
            {
                // While sound is on only the off button shows, and the reverse, so the visible
                // button is the change it offers.
                m_soundOnButton.gameObject.active = false;
                m_soundOffButton.gameObject.active = true;
            }
            else
            {
                m_soundOnButton.gameObject.active = true;
                m_soundOffButton.gameObject.active = false;
            }
        }
    }

    //Go back to the pause menu
    public void BackButton()
    {
        m_panelManager.DismissImmediate();
        if (m_heleScript.WinScreen == true)
        {
            m_panelManager.BringIn("WinPanal");
        }
        else
        {
            m_panelManager.BringIn("LosePanal");
        }
    }

    //Load in the main menu
    private void MainMenu()
    {
        // The target scene is stored in StageController before the LoadLevelScene scene is loaded.
        StageController.Instance.SetSceneToLoad("MainMenu");
        Application.LoadLevel("LoadLevelScene");
    }

   //Load in the main menu
    private void MainMenuPritevio()
    {
        Application.LoadLevel("MainMenu 1");
    }

    //Debug
    private void DebugNextLevel()
    {
        // Alternates by build index: scene 0 loads 1, and any other scene loads 0.
        if (Application.loadedLevel < 1)
        {
            Application.LoadLevel(Application.loadedLevel + 1);
        }
        else
        {
            Application.LoadLevel(0);
        }
    }


    //Next level in this stage
    private void NextLevel()
    {

        // Scene names are the stage name plus a 1-based level number, while m_currentLevel is
        // 0-based, so the next level is index + 1 and scene number + 2. Example: a stage named
        // Forest at index 0 sets index 1 and loads Forest2. At the last level the change-stage
        // panel opens instead.
        if (m_currentLevel < m_maxLevel)
        {
            Debug.Log("CurrentLevel:  "+ m_currentLevel + " Max Level: " + m_maxLevel);
            StageController.Instance.CurrentLevel = m_currentLevel + 1;
            StageController.Instance.SetSceneToLoad(string.Format("{0}{1}", m_currentStageName, m_currentLevel + 2));
            Application.LoadLevel("LoadLevelScene");
        }
        else
        {
            NextStage();
        }

    }

    //Go to the next stage
    private void NextStage()
    {
        //Change stage
        m_panelManager.DismissImmediate();
        m_panelManager.BringIn("ChangeStage");
    }

    //Skip Level
    void SkipLevel()
    {
        // With skips left, the player is asked to use one; with none left, to buy 10. The handler
        // compares the pressed button's text with the labels passed here, so a label change needs
        // the matching string changed in the handler.
        if (SkipController.Instance.NumSkips > 0)
        {
            EtceteraAndroidManager.alertButtonClickedEvent += useSkipAlertButtonClicked;
            EtceteraAndroid.showAlert("Stuck on this level?", String.Format("Would you like to use a skip? You have {0} remaining.", SkipController.Instance.NumSkips), "Cancel", "Skip level");

            FlurryAndroid.logEvent("Skipping the level");
        }
        else
        {

            EtceteraAndroidManager.alertButtonClickedEvent += buySkipAlertButtonClicked;
            EtceteraAndroid.showAlert("Buy Skips", "Purchase 10 Skips?", "Cancel", "Continue");

            FlurryAndroid.logEvent("Trying to skip level with no skips left");
        }

    }



    public void buySkipAlertButtonClicked(string obj)
    {
        if (obj == "Continue")
        {
            // The spinner is shown 0.2 seconds later, through a coroutine started by name.
            PurchaseManager.Instance.Purchase(PurchaseManager.Instance.productIdentifierSkip);
            StartCoroutine("ShowSpinner");
        }

        EtceteraAndroidManager.alertButtonClickedEvent -= buySkipAlertButtonClicked;
    }

    private IEnumerator ShowSpinner()
    {
        yield return new WaitForSeconds(0.2f);

        PurchaseManager.Instance.ShowSpinner();
    }


    public void useSkipAlertButtonClicked(string obj)
    {
        if (obj == "Skip level")
        {
            Debug.Log("Pressed the skip button");
            // Spends a skip and unlocks the next level with the same bound as Ending (CurrentLevel
            // + 1 below MaxLevelnum). It then moves on through NextLevel, which uses the level
            // index cached in Start.
            SkipController.Instance.UseSkip();

            //Unlock next level
            if(StageController.Instance.CurrentLevel+1 < StageController.Instance.MaxLevelnum)
            {
                StageController.Instance.UnlockLevel(StageController.Instance.CurrentStage,StageController.Instance.CurrentLevel+1);
            }
			

            //Next level
            NextLevel();
        }


        EtceteraAndroidManager.alertButtonClickedEvent -= useSkipAlertButtonClicked;
    }

    //Go
    private void GoToNextStage()
    {
        //Dont go past last stage
        if (m_currentStageIdx + 1 < StageController.Instance.MaxStage)
        {
            //Unlock stage
            StageController.Instance.UnlockStage(m_currentStageIdx + 1);
            //Set current info for new stage
            StageController.Instance.CurrentStage = m_currentStageIdx + 1;
            // A new stage starts at level index 0, whose scene is the stage name plus 1. Once
            // index + 1 reaches MaxStage, the main menu loads instead.
            StageController.Instance.CurrentLevel = 0;

            m_currentStageName = StageController.Instance.GetCurrentStageName();

            //Set load level stage
            StageController.Instance.SetSceneToLoad(string.Format("{0}{1}", m_currentStageName,1));
			
            Application.LoadLevel("LoadLevelScene");
        }
        else
        {
            StageController.Instance.SetSceneToLoad("MainMenu");
            Application.LoadLevel("LoadLevelScene");
        }
    }

    //Go again
    private void TryAgain()
    {
        // Logs the 0-based level index, then reloads through LoadLevelScene without changing the
        // scene stored in StageController.
        FlurryAndroid.logEvent(string.Format("Try again on level {0} stage {1}", StageController.Instance.CurrentLevel, StageController.Instance.GetCurrentStageName()));

        Application.LoadLevel("LoadLevelScene");
    }

    //Time based methods
    private void Pause()
    {
        // A time scale of 0 freezes everything driven by Time.deltaTime, such as the rocket and
        // star motion; Unpause restores it to 1.
        Time.timeScale = 0;
    }

    private void Unpause()
    {
        Time.timeScale = 1;
    }

    //Buy bubble shield
    private void BuyBubble()
    {
        // The shield is marked bought and 400 coins are removed only when that amount can be
        // spent. The current panel is then dismissed with its animation before the win or lose
        // panel returns. Otherwise an alert offers the coin shop.
        if (DallaVo.CurrencyManager.CanSpendCurrency(400))
        {
            DallaVo.ShopController.Instance.purchasedItem("BubbleShield").purchased = true;
            DallaVo.CurrencyManager.RemoveCurrency(400);
            m_panelManager.Dismiss();
            if (m_heleScript.WinScreen == true)
            {
                m_panelManager.BringIn("WinPanal");
            }
            else
            {
                m_panelManager.BringIn("LosePanal");
            }
        }
        else
        {
            EtceteraAndroidManager.alertButtonClickedEvent += NotEnoughAlertButton;
            EtceteraAndroid.showAlert("Not enough coins", "You need more coins to buy this item.\nPlay through or visit the Coin Shop to get more!", "Cancel", "Buy coins");
        }

    }

    //Take us to coin shop if we want more sweet coins of love
    public void NotEnoughAlertButton(string obj)
    {
        // Opens the coin shop only for the Buy coins button, then unsubscribes in either case.
        if (obj=="Buy coins")
        {
            m_panelManager.DismissImmediate();
            m_panelManager.BringIn("CoinShop");
        }

        EtceteraAndroidManager.alertButtonClickedEvent -= NotEnoughAlertButton;
    }

    //bring up bubble shield menu
    private void BringinBubble()
    {
        m_panelManager.Dismiss();
        m_panelManager.BringIn("BuyBubble");
        // Shows the current coin balance on the bubble panel.
        m_playerAccount.Text =  DallaVo.CurrencyManager.GetCurrency().ToString();
    }

    //Top banner
    [SerializeField]
    public GameObject m_topBanner;
    
    private void CreateAd()
    {
        // Shows the child named iPadAd and hides iPhoneAd, while other children keep their state.
        // The ad is then set up at position 0, 0, unhidden and resumed.
        if (m_topBanner)
        {
            Debug.Log("Creating top banner");

            foreach (Transform child in m_topBanner.transform)
            {
                if (child.name == "iPadAd")
                {
                    child.renderer.enabled = true;
                }
                if (child.name == "iPhoneAd")
                {
                    child.renderer.enabled = false;
                }
            }
        }
			
        AdManager.InitializeAds(0f, 0f);
		AdManager.SetHidden(false);
		AdManager.Resume();
    }

    private void DestroyAd()
    {
        // Hides every banner child and then the ad itself.
        if (m_topBanner)
        {
            foreach (Transform child in m_topBanner.transform)
            {
                child.renderer.enabled = false;
            }
        }
		AdManager.SetHidden(true);
    }

    //Swap the sound on/off
    private void SwitchSounds()
    {
        // 0 is on, as CameraScript applies it, so 0 switches sound off and anything else on.
        if (PlayerPrefs.GetInt("SoundOn") == 0)
        {
            PlayerPrefs.SetInt("SoundOn", 1);
        }
        else
        {
            PlayerPrefs.SetInt("SoundOn", 0);
        }
    }

    //Flurry events
    private void PressedHotShop()
    {
        FlurryAndroid.logEvent("Pressed the Hot shop button");
    }
    /// <summary>
    /// The Menu variants also show the ad banner before logging the same event as their plain
    /// counterparts.
    /// </summary>
    private void PressedHotShopMenu()
    {
        CreateAd();
        FlurryAndroid.logEvent("Pressed the Hot shop button");
    }

    private void PressedCoinShop()
    {
        FlurryAndroid.logEvent("Pressed the coin shop button");
    }
    private void PressedCoinShopMenu()
    {
        
        CreateAd();
        FlurryAndroid.logEvent("Pressed the coin shop button");
    }

    private void PressedCopterShop()
    {
        FlurryAndroid.logEvent("Pressed the copter shop");
    }
    private void PressedCopterShopMenu()
    {
        CreateAd();
        FlurryAndroid.logEvent("Pressed the copter shop");
    }

    private void PressedLeaderboards()
    {
        CreateAd();
        FlurryAndroid.logEvent("Pressed the leaderboard");
    }
}
