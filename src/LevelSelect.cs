/*
 * Drives one level button on the level-select screen. Start finds the star sprites and the lock
 * among its children and fills in the level number and best time. Update then re-reads stars, best
 * time and unlock state from StageController every frame and shows either the number or the time,
 * depending on the flag set through SetTextFlag. A press on an unlocked level records it as
 * current and loads LoadLevelScene. A press on a locked level logs an event and shows an unlock
 * alert, and an Unlock reply starts a purchase and a delayed spinner.
 */
using UnityEngine;
using System.Collections;
using DallaVo;

public class LevelSelect : MonoBehaviour 
{
	public int m_levelNumber;
	private PackedSprite[] m_stars;
	private string m_bestTime;
	private int m_numStars;
	private GameObject m_lock;
	private UIActionBtn m_actionButton;
	private bool m_loadLevel;
	private bool m_showTime;

	public SpriteText m_levelNumberText;
	public SpriteText m_timesText;

	// Use this for initialization
	void Start () 
	{
		m_actionButton = GetComponent<UIActionBtn>();
		// The {0:f2} format gives two decimals, so a best time of 7.5 is shown as "7.50".
		m_bestTime = string.Format("{0:f2}", StageController.Instance.GetBestTime(m_levelNumber)); 
		m_timesText.Text = m_bestTime;
		m_timesText.renderer.enabled = false;
		m_numStars = StageController.Instance.GetLevelStars(m_levelNumber);

        // The array has exactly three slots, and ShowStars reads indices 0 to 2. The button
        // therefore needs three children named levelReward, and a fourth would throw an
        // IndexOutOfRangeException.
        m_stars = new PackedSprite[3];
		int j = 0;
		for(int i = 0; i < transform.childCount; i++)
		{ 	
			if(transform.GetChild(i).name == "levelReward")
			{
              m_stars[j] = transform.GetChild(i).gameObject.GetComponent<PackedSprite>();
              j++;
			}

			if(transform.GetChild(i).name == "Lock")
			{
				m_lock = transform.GetChild(i).gameObject;
			}
		}

		ShowStars();
		// m_levelNumber is zero-based, and the label adds one, so level 0 reads "1".
		m_levelNumberText.Text = (m_levelNumber + 1).ToString();
		if(StageController.Instance.IsLevelUnlocked(StageController.Instance.CurrentStage,m_levelNumber))
		{
			m_lock.renderer.enabled = false;
		}
	}

	private void ShowStars()
	{
        // Stars below m_numStars play Got and the rest play None. With 2 stars, indices 0 and 1
        // play Got and index 2 plays None.
        for(int i = 0; i < 3; i++)
        {
            if( i < m_numStars )
            {
                m_stars[i].PlayAnim("Got");
            }
            else
            {
                m_stars[i].PlayAnim("None");
            }
        }
	}

	
	// Update is called once per frame
	void Update () 
	{	
		m_bestTime = string.Format("{0:f2}", StageController.Instance.GetBestTime(m_levelNumber));
		m_numStars = StageController.Instance.GetLevelStars(m_levelNumber);
		ShowStars();
		if(!StageController.Instance.IsLevelUnlocked(StageController.Instance.CurrentStage, m_levelNumber))
		{
			m_lock.renderer.enabled = true;
			m_levelNumberText.renderer.enabled = false;
			m_timesText.renderer.enabled = false;
		}
		else
		{
			if(m_showTime)
			{
				m_timesText.Text = m_bestTime; 
				m_timesText.renderer.enabled = true;
				m_levelNumberText.renderer.enabled = false;
			}
			else
			{
				m_timesText.renderer.enabled = false;
				m_levelNumberText.renderer.enabled = true;
			}

			m_lock.renderer.enabled = false;
		}

		// The ACTIVE state is treated as a press. On the locked path the state is set back to
		// NORMAL so that the alert does not open again on the next frame.
		if(m_actionButton.controlState == UIButton.CONTROL_STATE.ACTIVE)
		{
			if(StageController.Instance.IsLevelUnlocked(StageController.Instance.CurrentStage, m_levelNumber))
			{
				StageController.Instance.SetCurrentLevelPlaying(m_levelNumber);
				PlayLevel();
			}
			else
			{
				FlurryAndroid.logEvent(string.Format("Tried to play locked level {0} in stage {1}",m_levelNumber, StageController.Instance.GetCurrentStageName()));
				// The handler is subscribed on each locked attempt, and buyStageAlertClicked
				// removes it after any reply.
				EtceteraAndroidManager.alertButtonClickedEvent += buyStageAlertClicked;
				EtceteraAndroid.showAlert("This stage is locked!", "Fancy unlocking all stages now? Or just play your way through.", "Cancel", "Unlock");
				m_actionButton.SetControlState(UIButton.CONTROL_STATE.NORMAL);
			}
		}
	}
	 
	public void buyStageAlertClicked( string obj )
	{
		if( obj == "Unlock" )
		{
			PurchaseManager.Instance.Purchase( PurchaseManager.Instance.productIdentifierStageUnlock );
			StartCoroutine("ShowSpinner");
		}
		EtceteraAndroidManager.alertButtonClickedEvent -= buyStageAlertClicked;
	}
	
	public void PlayLevel()
	{
			FlurryAndroid.logEvent(string.Format("Playing level: {0} stage: {1}", m_levelNumber, StageController.Instance.GetCurrentStageName()));
			// The scene name is the stage name followed by the one-based level number, so
			// m_levelNumber 2 stores the stage name followed by "3".
			StageController.Instance.SetSceneToLoad( StageController.Instance.GetCurrentStageName()+(m_levelNumber+1).ToString());
			Application.LoadLevel("LoadLevelScene");
	}
	
	public void SetTextFlag(bool _state)
	{
		m_showTime = _state;
	}

	IEnumerator ShowSpinner()
   {
      // Waits 0.2 seconds after the purchase call before asking PurchaseManager to show its
      // spinner.
      yield return new WaitForSeconds(0.2f);

      PurchaseManager.Instance.ShowSpinner( );
   }
}
