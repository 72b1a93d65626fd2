/*
 * Stage-select button. It shows a sibling lock sprite whenever its stage is locked and keeps it in
 * sync every frame. Play opens level select for an unlocked stage. For a stage that can be
 * unlocked, Play offers a purchase through a native alert instead.
 */
using UnityEngine;

public class PlayStage : MonoBehaviour {

	UIPanelManager m_panelManager;
	GameObject m_lock;
	public int m_stageIdx;
	// Use this for initialization
	void Start () {
		m_panelManager = GameObject.FindGameObjectWithTag("PanelManager").GetComponent<UIPanelManager>();

		// Precondition: a sibling named "StageLock" must exist, because m_lock is used without a
		// null check below.
		foreach (Transform child in transform.parent)
		{
			if (child.name == "StageLock")
			{
				m_lock = child.gameObject;
				break;
			}
		}
		
		if (StageController.Instance.IsStageUnlocked(m_stageIdx))
			m_lock.renderer.enabled = false;
		else
			m_lock.renderer.enabled = true;
	}
	
	void Update()
	{
		
		// Stages at or beyond MaxStage never show the lock.
		if (m_stageIdx < StageController.Instance.MaxStage)
		{
			if (StageController.Instance.IsStageUnlocked(m_stageIdx))
				m_lock.renderer.enabled = false;
			else
				m_lock.renderer.enabled = true;
		}
		else
			m_lock.renderer.enabled = false;
	}
	
	public void Play()
	{
		Debug.Log("Hit playbutton");
		if (StageController.Instance.IsStageUnlocked(m_stageIdx))
		{
			StageController.Instance.CurrentStage = m_stageIdx;
	       	m_panelManager.BringIn("LevelSelect");
			// Relies on the hierarchy: SetLevels must sit on the fourth ancestor of this button.
			transform.parent.transform.parent.transform.parent.transform.parent.GetComponent<SetLevels>().SetupLevels();
		}
		else if (StageController.Instance.CanUnlockStage(m_stageIdx))
		{
			FlurryAndroid.logEvent(string.Format("Pressed tried to play locked stage {0}", StageController.Instance.GetCurrentStageName()));
			// The handler is subscribed just before the alert is shown, so only clicks on this
			// alert reach it.
			EtceteraAndroidManager.alertButtonClickedEvent += buyStageAlertClicked;
			EtceteraAndroid.showAlert("This stage is locked!", "Fancy unlocking all stages now? Or just play your way through.", "Cancel", "Unlock" );
		}
	}
	
	public void buyStageAlertClicked( string obj )
	{
		// Matches the button title passed to showAlert.
		if(obj == "Unlock"){
			Debug.Log("In unlock all stages from PlayStage");
			PurchaseManager.Instance.Purchase( PurchaseManager.Instance.productIdentifierStageUnlock );
		}
		// Unsubscribing on every click keeps repeated Play presses from stacking handlers.
		EtceteraAndroidManager.alertButtonClickedEvent -= buyStageAlertClicked;
	}
}
