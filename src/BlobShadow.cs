/*
 * Keeps a shadow plane under a tracked object while that object's Helecopter is alive. A downward
 * ray finds the ground below it. The hit distance sets the plane's scale and the hit height sets
 * its position. Two more downward rays, ahead of and behind the plane, give the slope it is tilted
 * to. Start must run first, because it creates the plane and points every ray down; after that,
 * only the ray origins change each frame.
 */
using UnityEngine;

public class BlobShadow : MonoBehaviour {

	public GameObject m_shadowPlane;
	private GameObject m_Shadow;

	public GameObject m_shadowObject;
	private Helecopter m_heleScript;
	
	private Ray m_groundRay;
	private RaycastHit m_groundRayHit;

	private Ray m_frontRay;
	private RaycastHit m_frontRayHit;
	private Ray m_backRay;
	private RaycastHit m_backRayHit;

	private Vector3 m_frontOrigin;
	private Vector3 m_backOrigin;

	//Standerd Unity Methods
	void Start () {
		m_Shadow = (GameObject) Instantiate(m_shadowPlane, m_shadowObject.transform.position, Quaternion.identity);
		m_heleScript = m_shadowObject.GetComponent<Helecopter>();
		m_groundRay.direction =  Vector3.down;
		m_frontRay.direction = Vector3.down;
		m_backRay.direction = Vector3.down;
	}
	
	void Update() 
	{
		if(m_heleScript.GetAlive())
		{
			UpdateShadowUnder();
		}
		else
		{
			
			// Once the helicopter is dead the shadow is hidden and no longer moved or resized.
			m_Shadow.renderer.enabled = false;
		}
	}

	//Custom methods
	private void UpdateShadowUnder()
	{
		m_groundRay.origin = m_shadowObject.transform.position;

		Physics.Raycast(m_groundRay, out m_groundRayHit);

		if(m_groundRayHit.collider)
		{
			// Ground tagged as an obstacle or enemy hides the shadow, and the return skips sizing
			// and tilting for this frame.
			if(m_groundRayHit.collider.gameObject.tag == "Obsticle" ||
			   m_groundRayHit.collider.gameObject.tag == "Enemy")
			{
				m_Shadow.renderer.enabled = false;
				return;
			}
			else
				m_Shadow.renderer.enabled = true;

		}
		else
			m_Shadow.renderer.enabled = false;
	

		// Example: a hit 2 units below gives size 6, so the scale is 7.5 on every axis; the 0.5
		// offset keeps the plane just above the surface.
		float size = m_groundRayHit.distance * 3;
		m_Shadow.transform.localScale = new Vector3(1.5f+size, 1.5f+size, 1.5f+size);
		m_Shadow.transform.position = new Vector3(m_shadowObject.transform.position.x, m_groundRayHit.point.y+0.5f,m_shadowObject.transform.position.z);

		// Raycasts in front of and behind the shadow to get correct angle of incline
		m_frontOrigin.y = m_backOrigin.y = m_shadowObject.transform.position.y;

		m_frontOrigin.x = m_backOrigin.x = m_shadowObject.transform.position.x;

		// The front and back probes sit one third of the plane's z scale either side of its
		// centre, e.g. 2.5 units for a scale of 7.5.
		m_frontOrigin.z = m_Shadow.transform.position.z + m_Shadow.transform.localScale.z/3;
		m_backOrigin.z = m_Shadow.transform.position.z - m_Shadow.transform.localScale.z/3;

		m_frontRay.origin = m_frontOrigin;
		m_backRay.origin = m_backOrigin;

		Physics.Raycast(m_frontRay, out m_frontRayHit);
		Physics.Raycast(m_backRay, out m_backRayHit);


		// Atan2 of the height difference over the z distance is the slope in radians. Example: a
		// front point 1 unit higher over 5 units gives about 11.3 degrees, applied as -11.3 about
		// x.
		float angle = Mathf.Atan2(m_frontRayHit.point.y - m_backRayHit.point.y, m_frontRayHit.point.z - m_backRayHit.point.z);
		
		m_Shadow.transform.rotation = Quaternion.Euler(-(angle *Mathf.Rad2Deg), 0.0f, 0.0f);
	}
}
