/*
 * At start, hides the iPhone ad's renderer, shows the iPad ad's, and hides every direct child
 * named LevelBand.
 */
using UnityEngine;

public class AdBanner : MonoBehaviour 
{
	public GameObject m_iPhoneAd;
	public GameObject m_iPadAd;
	// Use this for initialization
	void Start () 
	{

		m_iPhoneAd.renderer.enabled = false;
		m_iPadAd.renderer.enabled = true;

		for(int i = 0; i < transform.childCount; i++)
		{ 	

			if(transform.GetChild(i).name == "LevelBand")
			{
				transform.GetChild(i).renderer.enabled = false;
			}
		}
		
	
	}
}
