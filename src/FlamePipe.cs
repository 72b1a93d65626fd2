/*
 * Runs a flame hazard in cycles. After m_emitTiming seconds it enables the box collider and child
 * particle emission, and after m_emitLength seconds of burning Deactivate turns both off and
 * restarts the cycle. KillFlame stops the flame for good.
 */
using UnityEngine;

public class FlamePipe : MonoBehaviour {
	public GameObject m_flameParticle;
	public float m_emitTiming, m_emitLength, m_startTiming;
	
	private float m_emitTimer, m_emitLengthTimer;
	private bool m_active, m_deactivate;
	
	// Use this for initialization
	void Start () {
		m_flameParticle.particleEmitter.maxEmission = 0.0f;
		GetComponent<BoxCollider>().enabled = false;
		GetComponentInChildren<ParticleEmitter>().emit = false;
		// Starting the timer at m_startTiming lets pipes with different values fire out of step.
		m_emitTimer = m_startTiming;
		m_active = false;
	}
	
	// Update is called once per frame
	void Update () {
		if(m_deactivate) {
			return;
		}
		
		m_emitTimer += Time.deltaTime;
		if(m_emitTimer > m_emitTiming) {
			m_active = true;
			GetComponent<BoxCollider>().enabled = true;
			m_emitLengthTimer += Time.deltaTime;
			GetComponentInChildren<ParticleEmitter>().emit = true;
			
		}
		// An m_emitLength of 0 skips this check, so the flame stays on once lit.
		if(m_emitLengthTimer > m_emitLength && m_emitLength != 0) {
			Deactivate();
		}
	}
	public void Deactivate() {
		GetComponent<BoxCollider>().enabled = false;
		m_active = false;
		// Both timers reset, so the next burst waits a full m_emitTiming.
		m_emitTimer = 0.0f;
		m_emitLengthTimer = 0.0f;
		GetComponentInChildren<ParticleEmitter>().emit = false;
	}
	
	public	void KillFlame()
	{
		// m_deactivate makes Update return early, so no later cycle can re-enable the flame.
		m_deactivate = true;
		GetComponent<BoxCollider>().enabled = false;
		GetComponentInChildren<ParticleEmitter>().emit = false;
	}
	
	public bool GetActive() {
		return m_active;
	}
}
