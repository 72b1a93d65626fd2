/*
 * Moves the missile along world -z at the speed set by Cannon. It destroys itself when a ray from
 * its position along its starting local back direction hits nothing, or when it falls more than 15
 * units behind the player on z.
 */
using UnityEngine;

public class Missile : MonoBehaviour {
	private Vector3 m_velocity;
	private float m_speed;
	private RaycastHit	m_rayHit;
	private Ray				m_ray;
	private GameObject m_player;
	// Use this for initialization
	void Start () {
		m_ray = new Ray();
		m_ray.direction = transform.localToWorldMatrix.MultiplyVector(Vector3.back);
		m_rayHit = new RaycastHit();
	}
	
	/// <summary>
	/// This must be called before the first Update, which reads m_player.
	/// </summary>
	public void SetPlayer(GameObject _player) {
		m_player = _player;
	}
	
	// Update is called once per frame
	void Update () {
		transform.Translate(Vector3.forward*(-m_speed*Time.deltaTime),Space.World);
		m_ray.origin = transform.position;
		m_rayHit = new RaycastHit();
		if(!Physics.Raycast(m_ray, out m_rayHit)) {
			Destroy(gameObject);

		}
		if(transform.position.z + 15.0f < m_player.transform.position.z) {
			Destroy(gameObject);
		}
	}
	
	public void SetSpeed(float _speed) {
		m_speed = _speed;
	}
}
