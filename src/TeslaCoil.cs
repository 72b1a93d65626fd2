/*
 * Moves the object back and forth along world x, world z, or both, at m_speed. Each axis keeps a
 * direction flag and reverses after a step leaves the object farther than m_moveDistance from its
 * start.
 */
using UnityEngine;

public class TeslaCoil : MonoBehaviour {
	public bool m_zAxis;
	public bool m_xAxis;
	public float m_moveDistance, m_speed;
	private int m_xMoveFlag, m_zMoveFlag;
	private Vector3 m_origPosition;
	// Use this for initialization
	void Start () {
		m_origPosition = transform.position;
	}
	
	// Update is called once per frame
	void Update () {
		if(m_xAxis)
			MoveXAxis();
		if(m_zAxis)
			MoveZAxis();
	}
	
	void MoveXAxis()
	{
		switch(m_xMoveFlag) {
			case 0:
				transform.Translate(Vector3.left*m_speed*Time.deltaTime, Space.World);
				// This is the full 3D distance from the start position, so with both axes on, the
				// combined offset decides each reversal.
				if(Vector3.Distance(transform.position, m_origPosition) > m_moveDistance) {
					m_xMoveFlag = 1;
				}
				break;
			case 1:
				transform.Translate(Vector3.right*m_speed*Time.deltaTime, Space.World);
				if(Vector3.Distance(transform.position, m_origPosition) > m_moveDistance) {
					m_xMoveFlag = 0;
				}
				break;
		}
			
	}
	
	void MoveZAxis()
	{
		switch(m_zMoveFlag) {
			case 0:
				transform.Translate(Vector3.forward*m_speed*Time.deltaTime, Space.World);
				if(Vector3.Distance(transform.position, m_origPosition) > m_moveDistance) {
					m_zMoveFlag = 1;
				}
				break;
			case 1:
				transform.Translate(Vector3.back*m_speed*Time.deltaTime, Space.World);
				if(Vector3.Distance(transform.position, m_origPosition) > m_moveDistance) {
					m_zMoveFlag = 0;
				}
				break;
		}
	}
}
