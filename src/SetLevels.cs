/*
 * Plays the PackedSprite animation named after the current stage.
 */
using UnityEngine;

public class SetLevels : MonoBehaviour {

	public GameObject m_stageName;

	public void SetupLevels()
	{
		m_stageName.GetComponent<PackedSprite> ().PlayAnim (StageController.Instance.GetCurrentStageName ());
	}
}
