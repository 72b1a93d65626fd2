/*
 * A trigger on each side of the bubble shield. On contact with anything not belonging to the
 * player, while the shield is up, it reports the hit to the parent BubbleShield. It then shoves
 * the player away from that side and overwrites the matching Helecopter speed. The hierarchy must
 * be player, then shield, then this object.
 */
using UnityEngine;

public class BubbleCollision : MonoBehaviour 
{
	//Varibles
	public int m_bubbleSide;

	private GameObject m_playerRef;
	private Helecopter m_heleScript;
	private BubbleShield m_bubbleScript;

	//Standerd Unity Methods
	void Start () 
	{
		// The grandparent must carry Helecopter and the parent must carry BubbleShield, or Start
		// throws.
		m_playerRef = transform.parent.transform.parent.gameObject;

		m_heleScript = m_playerRef.GetComponent<Helecopter>();
		m_bubbleScript = transform.parent.gameObject.GetComponent<BubbleShield>();
	}

	void OnTriggerEnter(Collider _obj)
	{
		// The player's own parts, its missiles, other bubble sides and stars never count as hits.
		if(_obj.tag == "Prop" || _obj.tag == "PlayerMissile" || _obj.tag == "HeleBody" || 
		   _obj.tag == "Player" || _obj.tag == "Bubble" || _obj.tag == "Star")
			return;

		if(!m_bubbleScript.GetShieldActive())
			return;

		if(_obj.tag == "FlamePipe")
		{
            Debug.Log("Bubble hit flame pipe");
            // A flame pipe has its flame put out and is still treated as a hit below.
            _obj.gameObject.GetComponent<FlamePipe>().KillFlame();
		}

		float horizMove = m_heleScript.GetHorizSpeed();
		float hover = m_heleScript.GetHover();

		m_bubbleScript.BubbleShieldHit();

		// Side codes are 0 left, 1 right, 2 bottom, 3 top and 4 front. Any other value registers
		// the hit with no push.
		switch(m_bubbleSide)
		{
		   //left
		case 0:
			m_playerRef.transform.Translate(Vector3.left * 50 * Time.deltaTime, Space.World);
			m_heleScript.SetHorizSpeed(-5);
			break;

			//right
		case 1:
			m_playerRef.transform.Translate(Vector3.right * 50 * Time.deltaTime, Space.World);
			m_heleScript.SetHorizSpeed(5);
			break;

			//bottom
		case 2:
			//moveDown down
			m_playerRef.transform.Translate(Vector3.down * ((hover * -1.5f)*3.5f) * Time.deltaTime, Space.World);
			// Bottom and top pushes scale with the lift read before the hit, and then the lift is
			// replaced outright.
			m_heleScript.SetLift(-6);
			break;

			//top
		case 3:
			m_playerRef.transform.Translate(Vector3.up * ((hover * -1)*3.5f) * Time.deltaTime, Space.World);
			m_heleScript.SetLift(8.5f);
			break;

			//front
		case 4:
			// A front hit pushes back by 2.5 times the current forward speed for one frame and
			// zeroes that speed. Translations in Helecopter eases it back afterwards.
			m_playerRef.transform.Translate(Vector3.back * (m_heleScript.GetAccelSpeed()*2.5f) * Time.deltaTime, Space.World);
			m_heleScript.SetAccellSpeed(0);
			break;
		}
	}
}
