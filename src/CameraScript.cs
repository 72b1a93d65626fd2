/*
 * Places the main camera each LateUpdate at an offset from the object tagged Player and turns it
 * toward a second offset point, after tinting the background by the current stage in Start. Update
 * prepares the offsets. Once the helicopter reports Landed, both offsets ease toward a landing
 * view and a coroutine raises the win screen. A ray cast upward on layer 11 that hits a Roof
 * collider yields a downward dip, which SetPosition smooths in and out. When the player has no
 * Helecopter component, the audio volume follows the SoundOn preference every frame: full when it
 * is 0 and silent otherwise.
 */
using UnityEngine;
using System.Collections;

// This script is for handling the position and rotation of the main camera, so that its always behind and a bit high viewing the helicopter
public class CameraScript : MonoBehaviour {
	public Color m_cityColor, m_forestColor, m_barnColor;
	public Vector3 m_posOffset, m_lookatOffset;
	
	private float m_roofHitOffset = 0.0f;
	private float m_roofHitPos = 0.0f;
	private RaycastHit m_camRayHit;
	
	private	GameObject	m_player;
	private	Helecopter	m_heleScript;
	private MenuHele	m_menuHele;
	private	float	m_maxSpeed = 6.0f;
	private	Vector3	m_rotationVec;
	private	Vector3	m_positionVec;
	private	Vector3	m_lookAtVec;
	private	float	m_boostOffset;
	private	Vector3	m_camTarget;
	private	Vector3	m_moveVelocity;
	private	float	m_origMoveSpeed;
	private float m_oldOffset = 0.0f;
	
	private	AudioListener m_audioListner;
	
	void Start()
	{
		// Stages 0, 1 and 2 select the city, forest and barn colours. Any other stage keeps the
		// background colour set on the camera in the scene.
		switch(StageController.Instance.CurrentStage) {
			case 0: 
				GetComponent<Camera>().backgroundColor = m_cityColor;
                break;
			case 1:
				GetComponent<Camera>().backgroundColor = m_forestColor;
                break;
			case 2:
				GetComponent<Camera>().backgroundColor = m_barnColor;
                break;
		}
		m_player = GameObject.FindGameObjectWithTag("Player");
		m_heleScript = (Helecopter)m_player.GetComponent("Helecopter");
		if(!m_heleScript)
			m_menuHele = m_player.GetComponent<MenuHele>();
		// The rotation is captured once here, and SetRotation reapplies this same value each
		// frame.
		m_rotationVec = m_player.transform.rotation.eulerAngles;
		// The z offset is subtracted, so a positive m_posOffset.z places the camera at lower z
		// than the player.
		m_positionVec = new Vector3(m_player.transform.position.x + m_posOffset.x, m_player.transform.position.y + m_posOffset.y, m_player.transform.position.z - m_posOffset.z);
		
		m_lookAtVec = new Vector3(m_player.transform.position.x+m_lookatOffset.x, m_player.transform.position.y+m_lookatOffset.y, m_player.transform.position.z + m_lookatOffset.z);
		
		m_audioListner = gameObject.GetComponent<AudioListener>();
		if(PlayerPrefs.GetInt("SoundOn") == 0)
			AudioListener.volume = 1.0f;
		else
			AudioListener.volume = 0.0f;
	}

	void Update()
	{
		if((m_heleScript) && m_heleScript.Landed) {
			Vector3	camLand = new Vector3(6.5f, 1.2f, 0.5f);
			// Lerping by deltaTime*1.2 each frame closes a share of the remaining gap, so the
			// offsets approach the landing view gradually instead of in a fixed time.
			m_posOffset = Vector3.Lerp(m_posOffset, camLand, Time.deltaTime * 1.2f);
			m_lookatOffset = Vector3.Lerp(m_lookatOffset, new Vector3(-30.0f, -1.5f, 1.5f), Time.deltaTime*1.2f);
			
			StartCoroutine("FinishLanding");
		}
		
		float intensity = 2.0f;
		float maxDist = 12.0f;
		Vector3 originPos = new Vector3(transform.position.x, m_player.transform.position.y, transform.position.z);
		m_roofHitOffset = 0.0f;
		// The ray starts at the camera's x and z but at the player's height, and the mask 1 << 11
		// limits hits to layer 11.
		if(Physics.Raycast(originPos, Vector3.up, out m_camRayHit, maxDist, 1 << 11)) {
			float dist = m_camRayHit.distance;
			if(m_camRayHit.collider.tag == "Roof" && dist < maxDist) {
				// With maxDist 12 and intensity 2, a roof 6 units up gives val = 6π/24 = π/4 and
				// an offset of about 1.41. A roof at distance 0 gives the full 2, and one near 12
				// gives almost 0.
				float val = ((maxDist - dist) * Mathf.PI) / (2.0f * maxDist);
				m_roofHitOffset = intensity * Mathf.Sin(val);
			}
		}

		if(!m_heleScript) {
			if(PlayerPrefs.GetInt("SoundOn") == 0)
				AudioListener.volume = 1.0f;
			else
				AudioListener.volume = 0.0f;
		}
	}
	
	IEnumerator	FinishLanding()
	{
		yield return new WaitForSeconds(1.8f);
		// The win screen appears 1.8 seconds after the coroutine starts.
		m_heleScript.WinScreen = true;
	}
	
	/// <summary>
	/// LateUpdate runs after every Update, so the camera uses the player's position for this frame.
	/// </summary>
	void LateUpdate()
	{	
		SetRotation();
		SetPosition();
		SetLookat();
	}

	void	SetRotation()
	{
		transform.rotation = Quaternion.Euler(m_rotationVec);
	}

	void	SetPosition()
	{
		// m_oldOffset holds last frame's smoothed dip. The dip grows toward a new target at rate
		// deltaTime but shrinks at a third of that rate, so the camera drops quickly under a roof
		// and recovers slowly.
		if(m_oldOffset < m_roofHitOffset)
			m_roofHitOffset = Mathf.Lerp(m_oldOffset, m_roofHitOffset, Time.deltaTime); 
		else
			m_roofHitOffset = Mathf.Lerp(m_oldOffset, m_roofHitOffset, Time.deltaTime * 0.333f); 
	
		m_positionVec.x = m_player.transform.position.x + m_posOffset.x;
		m_positionVec.y = m_player.transform.position.y + (m_posOffset.y) - m_roofHitOffset;
		m_oldOffset = m_roofHitOffset;
		m_positionVec.z = m_player.transform.position.z - m_posOffset.z;
		transform.position = m_positionVec;
	}

	void SetLookat()
	{
		m_lookAtVec = m_player.transform.position + m_lookatOffset;
		transform.LookAt(m_lookAtVec);
	}
}
