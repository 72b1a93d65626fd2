using UnityEngine;

public class HoleWallScript : MonoBehaviour {
	public	bool	m_moving;
	public	float	m_moveSpeed = 2.0F, m_moveDistance = 3.0F;
	private	float	m_moveTimer;
	// Update is called once per frame
	void Update () {
		// The timer is used as radians, so with speed 2 one loop takes about 3.1 seconds.
		m_moveTimer += m_moveSpeed * Time.deltaTime;
		if(m_moving) {
			transform.Translate(Mathf.Cos(m_moveTimer)*(m_moveDistance*Time.deltaTime),Mathf.Sin(m_moveTimer)*(m_moveDistance*Time.deltaTime),0.0f,Space.Self);
		}
		// Whole turns are taken off, so sin and cos go on without a jump.
		if(m_moveTimer > 2.0F * Mathf.PI)
			m_moveTimer -= 2.0F * Mathf.PI;
	}
}
