/*
 * Rotates this object each frame by m_spinSpeed degrees per second about world z, y or x for
 * m_axis 0, 1 or 2. Only the z case uses m_spinLeft to pick the direction, and any other m_axis
 * value leaves the object still.
 */
using UnityEngine;

public class SpinObject : MonoBehaviour {
	public int m_axis;
	public float m_spinSpeed = 3.0f;
	public bool m_spinLeft = true;
	// Update is called once per frame
	void Update () {
		switch(m_axis) {
			case 0:
				if(m_spinLeft)
					transform.Rotate(Vector3.forward*m_spinSpeed*Time.deltaTime, Space.World);
				else
					transform.Rotate(Vector3.forward*-(m_spinSpeed*Time.deltaTime), Space.World);
				break;
			case 1:
				transform.Rotate(Vector3.up*m_spinSpeed*Time.deltaTime, Space.World);
				break;
			case 2:
				transform.Rotate(Vector3.right*m_spinSpeed*Time.deltaTime, Space.World);
				break;
		}
	}
}
