/*
 * Spins this object about its back axis at m_fanSpeed degrees per second while keeping m_fanBase
 * at identity rotation.
 */
using UnityEngine;

public class FanScript : MonoBehaviour {
	public GameObject m_fanBase;
	public float m_fanSpeed;
	void Update () {
        transform.Rotate(Vector3.back * m_fanSpeed * Time.deltaTime);

        m_fanBase.transform.rotation = Quaternion.identity;
	}
}
