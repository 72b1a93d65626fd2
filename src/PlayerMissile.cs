/*
 * A player missile that stays inert until FireRocket is called. Start hides the trail children
 * under its first child, and FireRocket sets m_fired and shows them. Once fired, a trigger hit on
 * an Enemy or Obsticle tag, or on an object named FlameBase, destroys the target, plays the sound,
 * spawns three explosion prefabs at the missile and removes the missile.
 */
using UnityEngine;

public class PlayerMissile : MonoBehaviour 
{
	public GameObject m_explosion1;
	public GameObject m_explosion2;
	public GameObject m_explosion3;
	private GameObject m_trail;
	private AudioSource m_explosion;

	private bool m_playEffect;
	private bool m_fired;
	// Use this for initialization
	void Start () 
	{
		m_trail = transform.GetChild(0).gameObject;
		foreach (Transform child in m_trail.transform)
		{
			child.gameObject.active = false;
		}

		m_explosion = GetComponent<AudioSource>();

	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	public void FireRocket()
	{
		m_fired = true;
		foreach (Transform child in m_trail.transform)
		{
			child.gameObject.active = true;
		}
	}

	void OnCollisionEnter(Collision _object)
	{
		if(!m_fired)
		{
			return;
		}

		Debug.Log("On collision enter");
	}

	void OnTriggerEnter(Collider _obj)
	{
		if(!m_fired)
		{
			return;
		}

		Debug.Log("Missile hit: "+_obj.name + string.Empty + _obj.collider.tag);

		if((_obj.tag == "Enemy") || (_obj.name == "FlameBase") || (_obj.tag == "Obsticle"))
		{

			// A target parented under anything other than GameContainer is destroyed through its
			// parent, so hitting a child collider removes the whole object.
			if(_obj.transform.parent.name != "GameContainer")
			{
				Destroy(_obj.transform.parent.gameObject);
			}
			else
			{
				Destroy(_obj.gameObject);
			}
			m_explosion.Play();
			Instantiate(m_explosion1, transform.position, Quaternion.identity);
			 Instantiate(m_explosion2, transform.position, Quaternion.identity);
			Instantiate(m_explosion3, transform.position, Quaternion.identity);
			Destroy(gameObject);
		}

	}


}
