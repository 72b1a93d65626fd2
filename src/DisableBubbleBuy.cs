/*
 * Keeps this shop button hidden and inactive while the BubbleShield item reports purchased and
 * shows it otherwise, checking once in Start and again every frame.
 */
using UnityEngine;

public class DisableBubbleBuy : MonoBehaviour 
{
	private UIBtnChangePanel m_buyBubbleButton;
	// Use this for initialization
	void Start () 
	{
		m_buyBubbleButton = gameObject.GetComponent<UIBtnChangePanel>();

		if(DallaVo.ShopController.Instance.purchasedItem("BubbleShield").purchased)
		{
			gameObject.renderer.enabled = false;
			gameObject.active = false;
		}
		else
		{
			gameObject.active = true;
			gameObject.renderer.enabled = true;
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Repeats the Start check each frame so that a purchase made while this object is active
		// takes effect without reloading the scene.
		if(DallaVo.ShopController.Instance.purchasedItem("BubbleShield").purchased)
		{
			gameObject.active = false;
			gameObject.renderer.enabled = false;
		}
		else
		{
			gameObject.active = true;
			gameObject.renderer.enabled = true;
		}
	}
}
