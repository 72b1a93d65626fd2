/*
 * Runs a single-use bubble shield. Its button shows only while the item is bought and the
 * helicopter is alive. One press shows the bubble and tells Helecopter. The shield drops after
 * enough hits, or once the landing tilt has finished, and it also clears the shop's purchased and
 * selected flags so the item must be bought again.
 */
using UnityEngine;
using DallaVo;

public class BubbleShield : MonoBehaviour 
{
	private GameObject m_shieldButton;
	private UIActionBtn m_shieldAction;
	
	private float m_hitTimer;
	private bool m_shieldActive;
	private bool m_shieldUsed;
	private bool m_purchased;

	private Helecopter m_heleScript;

	private AudioSource m_bubbleAppear;
	private AudioSource m_bubbleHitSound;

	//Standerd Unity methods
	void Start () 
	{
		m_shieldButton = GameObject.FindGameObjectWithTag("BubbleButton");
		m_shieldAction = m_shieldButton.GetComponent<UIActionBtn>();

		m_purchased = ShopController.Instance.purchasedItem("BubbleShield").purchased;

		gameObject.renderer.enabled = false;

		m_heleScript = transform.parent.GetComponent<Helecopter>();

		// Relies on component order: the first AudioSource is the hit sound and the second is the
		// appear sound.
		m_bubbleAppear = GetComponents<AudioSource>()[1];
		m_bubbleHitSound = GetComponents<AudioSource>()[0];
	}

	void Update()
	{
		if(!m_purchased || !m_heleScript.GetAlive())
		{
			m_shieldButton.SetActive(false);
			return;
		}
		else
			m_shieldButton.SetActive(true);

		if(m_heleScript.GetLandingStarted())
		{
			m_shieldButton.SetActive(false);
		}
		
		// m_shieldUsed allows just one activation for the life of this object.
		if(m_shieldAction.controlState == UIButton.CONTROL_STATE.ACTIVE && !m_shieldUsed)
		{
			m_shieldActive = true;
			m_shieldUsed = true;

			gameObject.renderer.enabled = true;
			m_heleScript.SetBubbleActive(true);

			m_bubbleAppear.Play();
		}

		// Each hit adds one fixed timestep; with a 0.02 s step, this passes 0.5 after about 26
		// hits. GetLandinAnim turns false once the landing tilt reaches -29 degrees.
		if(m_hitTimer > 0.5f || !m_heleScript.GetLandinAnim())
		{
			if(m_shieldActive)
			{
				m_shieldButton.SetActive(false);
				
				m_shieldActive = false;
				ShopController.Instance.purchasedItem("BubbleShield").purchased = false;
				ShopController.Instance.purchasedItem("BubbleShield").selected = false;
				
				gameObject.renderer.enabled = false;
				
				m_heleScript.SetBubbleActive(false);
			}
		}
	}

	public bool GetShieldActive()
	{
		return m_shieldActive;
	}

	public void BubbleShieldHit()
	{
		m_bubbleHitSound.Play();
		
		// Hits are counted in fixed-step units, so the limit does not depend on frame rate.
		m_hitTimer += Time.fixedDeltaTime;
	}
}
