/*
 * Moves m_lazerBody up or down at m_speed while m_move is set. The direction reverses when this
 * trigger meets a collider tagged TopLazerCap or BottomLazerCap.
 */
using UnityEngine;

public class Lazer : MonoBehaviour {
	public bool m_move;
	public float m_speed;
	public GameObject m_lazerBody;

	/// <summary>
	/// The body starts moving up, and each cap hit leaves exactly one flag set.
	/// </summary>
	private bool m_moveUp = true, m_moveDown;

	// Update is called once per frame
	void	Update()
	{
		if(m_move)
			Move();
	}

	void	OnTriggerEnter(Collider _obj)
	{
		if(_obj.collider.tag == "TopLazerCap") {
			m_moveUp = false;
			m_moveDown = true;
		}
		if(_obj.collider.tag == "BottomLazerCap") {
			m_moveUp = true;
			m_moveDown = false;
		}
	}

	void	Move()
	{
		if(m_moveUp)
			m_lazerBody.transform.Translate(Vector3.up*m_speed*Time.deltaTime, Space.World);
		if(m_moveDown)
			m_lazerBody.transform.Translate(Vector3.down*m_speed*Time.deltaTime, Space.World);
	}
}
