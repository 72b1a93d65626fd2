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
		// Reset at 360 regardless; sin and cos stay continuous only because 360 is close to a
		// multiple of 2π.
		if(m_moveTimer > 360.0F)
			m_moveTimer = 0.0F;
	}
}
