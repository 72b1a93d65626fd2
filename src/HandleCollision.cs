/*
 * Routes collisions on helicopter parts to the Player-tagged Helecopter by tag or name, checking
 * them in a set order. A collision is ignored once landed, while the bubble is up (unless it is a
 * star), for the player's own parts, and before lift-off. Stars trigger a boost; active flame
 * pipes and lasers set the helicopter on fire; the ending platform lands and deactivates it.
 * Anything else crashes it through Hit.
 */
using UnityEngine;

public class HandleCollision : MonoBehaviour 
{
	//Varibles
	private Helecopter m_heleScript;
	private Collider m_collisionObj;

	private AudioSource m_collectStar;

	//Others
	public	HandleCollision()	{}

	//Standerd Unity Methods
	void Start () 
	{
		m_heleScript = GameObject.FindGameObjectWithTag("Player").GetComponent<Helecopter>();

		if(gameObject.name == "Player")
		{
			// Only the object named Player loads the star sound, which is its fourth AudioSource.
			// Other instances leave it null, and the name check guards the Play call.
			m_collectStar = gameObject.GetComponents<AudioSource>()[3];
		}
	}

	void OnCollisionEnter(Collision _object)
	{
		if(m_heleScript.Landed)
			return;

		GameObject colObject = _object.gameObject;

		if(m_heleScript.GetBubbleActive() && colObject.tag != "Star")
			return;

		if(colObject.tag == "HeleBody" || colObject.tag == "Roof" || colObject.tag == "PlayerMissile" ||
		   colObject.tag == "Bubble" || colObject.tag == "Prop" || colObject.tag == "Player" || !m_heleScript.GetLiftOff())
		   return;
		
		if(colObject.tag == "Star")
		{
			GameObject.Destroy(colObject.gameObject);
			m_heleScript.Boost();

			if(gameObject.name == "Player" && !m_collectStar.isPlaying)
				m_collectStar.Play();

            return;
		}

		if(colObject.tag == "FlamePipe")
		{
            FlamePipe pipeState = colObject.gameObject.GetComponent<FlamePipe>();
            
            if (pipeState.GetActive())
            {
                colObject.GetComponent<FlamePipe>().KillFlame();
                Debug.Log("Set on fire");
                m_heleScript.SetOnFire();
            }

            return;
		}

		if(colObject.name == "LazerBody" || colObject.name == "NakedLazer")
		{
			// Disabling the laser's collider stops the same laser from setting fire again.
			colObject.GetComponent<BoxCollider>().enabled = false;
			m_heleScript.SetOnFire();
            return;
		}
		
		if(colObject.gameObject.name == "EndingPlatform")
		{
			m_heleScript.Landed = true;
			m_heleScript.KillHelecopter();
			return;
		}
		
		m_heleScript.Hit(_object);
	}
}
