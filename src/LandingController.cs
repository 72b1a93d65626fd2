using UnityEngine;

/// <summary>
/// Loads scene index 1 once more than 0.1 seconds have passed, so at least one frame of this scene
/// is drawn first.
/// </summary>
public class LandingController : MonoBehaviour 
{
	private float m_timer;
	// Update is called once per frame
	void Update () 
	{
		m_timer += Time.deltaTime;
		if(m_timer > 0.1f)
		{
			Application.LoadLevel(1);
		}

	}
}
