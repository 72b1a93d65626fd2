/*
 * Makes a ceiling spike shake as the player approaches and then fall. A trigger distance or fall
 * speed left at 0 gets a random value at start. With m_shakeFlag set, the spike shakes while the
 * player is between 2.5 and 1 trigger distances short of it on z. Once the player is within the
 * trigger distance, or dies while it shakes, the spike returns to its original x and moves down at
 * m_fallSpeed. Any collision destroys it.
 */
using UnityEngine;


public class RoofSpike : MonoBehaviour {
	public float m_triggerDistance;
	public bool m_shakeFlag = true;
	public ParticleEmitter fallingDirt;
	public float m_fallSpeed;
	private GameObject m_player; 
	private bool	m_shake;
	private int		m_shakeDir;
	private	Vector3	m_origPosition;
	private bool	m_falling;
	// Use this for initialization
	void Start () {
		m_player = GameObject.FindGameObjectWithTag("Player");
		m_shake = false;
		if(fallingDirt)
			fallingDirt.maxEmission = 0.0f;
		m_origPosition = transform.position;
		if(m_triggerDistance == 0.0f)
			m_triggerDistance = UnityEngine.Random.Range(2.0f, 7.0f);
		if(m_fallSpeed == 0.0f)
			m_fallSpeed = UnityEngine.Random.Range(5.0f, 12.0f);
	}
	
	// Update is called once per frame
	void Update () {

		if(m_shakeFlag) {
			if(m_player.transform.position.z > transform.position.z-m_triggerDistance*2.5F) {
				if(m_player.transform.position.z < transform.position.z-m_triggerDistance)
					m_shake = true;
			}
		}
		// This is tested every frame, so once met it keeps moving the spike down each frame, and
		// clearing m_shake stops the shaking.
		if(m_player.transform.position.z > transform.position.z-m_triggerDistance || (m_shake && !m_player.GetComponent<Helecopter>().GetAlive())) {
			m_shake = false;
			if(fallingDirt)
				fallingDirt.maxEmission = 0.0f;
			transform.position = new Vector3(m_origPosition.x, transform.position.y,transform.position.z);
			// Space.Self makes the fall follow the spike's own down axis.
			transform.Translate(Vector3.down*(m_fallSpeed*Time.deltaTime),Space.Self);
			m_falling = true;
		}
		if(m_shake)
			ShakeSpike();
	}
	
	void ShakeSpike() {
		if(fallingDirt)
			fallingDirt.maxEmission = 30.0f;
		// The spike swings at 12 units per second and turns back once it is more than 0.18 units
		// either side of its original x.
		switch(m_shakeDir) {
			case 0:
			transform.Translate(Vector3.right*12.0f*Time.deltaTime);
			if(transform.position.x > m_origPosition.x + 0.18f) {
				m_shakeDir = 1;
			}
			break;
			case 1:
			transform.Translate(Vector3.left*12.0f*Time.deltaTime);
			if(transform.position.x < m_origPosition.x - 0.18f) {
				m_shakeDir = 0;
			}
			
			break;
		}
	}
	
	void	OnCollisionEnter(Collision _object)
	{
        Debug.Log("Rock collision");
		Destroy(gameObject);
	}
}
