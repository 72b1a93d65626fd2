/*
 * On start, hides the skip offer when the next level is already reachable and shows the next-level
 * button instead.
 */
using UnityEngine;

public class ShowSkips : MonoBehaviour {

	public GameObject m_nextLevelButton;

	// Use this for initialization
	void Start () {
		// With MaxLevelnum 20, level 18 checks level 19 of this stage, while level 19 (the last)
		// checks whether the next stage is unlocked.
		if (StageController.Instance.CurrentLevel + 1 < StageController.Instance.MaxLevelnum)
		{
			if (StageController.Instance.IsLevelUnlocked(StageController.Instance.CurrentStage, StageController.Instance.CurrentLevel + 1))
			    HideSkip();
		}
		else
		{
			if (StageController.Instance.IsStageUnlocked(StageController.Instance.CurrentStage + 1))
				HideSkip();
		}
		
		if (StageController.Instance.CurrentLevel + 1 > StageController.Instance.MaxLevelnum)
		{
			HideSkip();
		}
	}
	
	void HideSkip()
	{
		// Every child is deactivated and hidden, and the skip button's collider is disabled so it
		// takes no taps.
		foreach(Transform child in transform)
		{
			child.gameObject.active = false;
			child.gameObject.renderer.enabled = false;

			if (child.name == "SkipButton")
				child.gameObject.GetComponent<BoxCollider>().enabled = false;
		}

		gameObject.active = false;
		m_nextLevelButton.renderer.enabled = true;
	}
}
