/*
 * On touching a Roof-tagged trigger, cuts the parent helicopter's lift to zero, moves it 0.5 units
 * down and lowers its accel speed by 0.5.
 */
using UnityEngine;

public class RoofCollision : MonoBehaviour
{
	private Helecopter m_heleScript;
	private BubbleShield m_bubbleShield;

	void Start() 
	{
		m_heleScript = transform.parent.gameObject.GetComponent<Helecopter>();
	}

	
	void OnTriggerEnter( Collider _obj ) 
	{
		if (_obj.tag == "Roof")
		{
			m_heleScript.SetLift(0.0f);
			transform.parent.transform.Translate(Vector3.down * 0.5f);
			m_heleScript.SetAccellSpeed(m_heleScript.GetAccelSpeed() - 0.5f);
		}
	}
}
