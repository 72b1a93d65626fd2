/*
 * Spawns copies of m_missile every m_launchTiming seconds once the player's z passes a point
 * m_triggerDistance short of the cannon on z. Each missile is turned -90° about y, lifted one
 * unit, and given the player and m_speed, which Missile uses to fly and to expire.
 */
using UnityEngine;

public class Cannon : MonoBehaviour {
	public GameObject m_missile;
	public float m_launchTiming, m_speed, m_triggerDistance;

	private GameObject m_player;
	private Vector3 m_triggerPoint;
	private float m_timer;
	private AudioSource m_audioShooting;
	// Use this for initialization
	void Start () {
		m_player = GameObject.FindGameObjectWithTag("Player");
		m_triggerPoint = new Vector3(transform.position.x, transform.position.y, transform.position.z - m_triggerDistance);
	}
	
	// Update is called once per frame
	void Update () {
		// The timer runs before the trigger point is reached, so the first shot can fire on the
		// same frame the player crosses it.
		m_timer += Time.deltaTime;
		if(m_player.transform.position.z > m_triggerPoint.z && m_timer >= m_launchTiming) {
			m_timer = 0.0f;
			GameObject missile;
			missile = (GameObject)Instantiate(m_missile, transform.position, transform.rotation);
			missile.transform.Rotate(new Vector3(0.0f,1.0f,0.0f), -90.0f);
			missile.transform.Translate(Vector3.up*1.0f,Space.World);
			missile.GetComponent<Missile>().SetPlayer(m_player);
			Missile mScript = (Missile)missile.GetComponent("Missile");
			mScript.SetSpeed(m_speed);
		}
	}
}
