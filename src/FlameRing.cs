/*
 * Spawns both ring prefabs at this position at start. The first is unrotated, and the second is
 * turned 10 degrees further about y.
 */
using UnityEngine;

public class FlameRing : MonoBehaviour {
	public GameObject m_flameRing1;
	public GameObject m_flameRing2;
	// Use this for initialization
	void Start () {
		GameObject flameRing1;
		
		flameRing1 = (GameObject)Instantiate(m_flameRing1, transform.position, Quaternion.identity);
		Instantiate(m_flameRing2, transform.position, Quaternion.Euler(new Vector3(flameRing1.transform.rotation.eulerAngles.x, flameRing1.transform.rotation.eulerAngles.y+10, flameRing1.transform.rotation.eulerAngles.z)));
	}
}
