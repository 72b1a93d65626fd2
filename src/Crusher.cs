/*
 * Moves two crusher halves together and apart while the player is past a point m_triggerDistance
 * before the top half on z. Start scales the speed by 0.1 and records the starting gap.
 * MoveCrushers closes the halves until the gap falls below 2.5 units, then opens them until the
 * gap exceeds the starting gap, and repeats.
 */
using UnityEngine;

public class Crusher : MonoBehaviour {
	public GameObject m_crusherTop;
	public GameObject m_crusherBottom;
	private GameObject m_player;
	public	float	m_crusherSpeed, m_triggerDistance;

	/// <summary>
	/// 0 means closing and 1 means opening.
	/// </summary>
	private	int	m_moveState;
	private float m_origDist;
	// Use this for initialization
	void Start () {
		m_crusherSpeed *= 0.1F;
		m_origDist = Vector3.Distance(m_crusherTop.transform.position, m_crusherBottom.transform.position);
		m_player = GameObject.FindGameObjectWithTag("Player");
	}
	
	// Update is called once per frame
	void Update () {
		if(m_player.transform.position.z > m_crusherTop.transform.position.z - m_triggerDistance) {
			MoveCrushers();
		}
	}
	
	void MoveCrushers() {
		switch(m_moveState)	{
			case 0:
				m_crusherTop.transform.Translate(Vector3.down*m_crusherSpeed*Time.deltaTime, Space.World);
				// The bottom half moves up, toward the top half.
				m_crusherBottom.transform.Translate(Vector3.up*m_crusherSpeed*Time.deltaTime, Space.World);
				if(Vector3.Distance(m_crusherTop.transform.position, m_crusherBottom.transform.position) < 2.5F)	{
					m_moveState = 1;
				}
				break;
			case 1:
				// The negated speed sends each half back the way it came.
				m_crusherTop.transform.Translate(Vector3.down*-m_crusherSpeed*Time.deltaTime, Space.World);
				m_crusherBottom.transform.Translate(Vector3.up*-m_crusherSpeed*Time.deltaTime, Space.World);
				if(Vector3.Distance(m_crusherTop.transform.position, m_crusherBottom.transform.position) > m_origDist)	{
					m_moveState = 0;
				}
				break;
		}
	}
}
