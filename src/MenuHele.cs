/*
 * Flies the menu helicopter around a looping waypoint path. Start collects the children of
 * m_wayPointListParent, records the start position and spawns a copy of m_GUIObject. Update spins
 * the prop, moves toward the current waypoint at 15 units per second, advances on arrival and
 * jumps back to the start after the last waypoint, easing a bank angle on z. StartHelecopter only
 * sets a flag that GetStart returns.
 */
using UnityEngine;
using System.Collections.Generic;


public class MenuHele : MonoBehaviour 
{
	public GameObject m_prop;

	//Waypoints
	private bool m_start;
	public GameObject m_wayPointListParent;
	private List<Transform> m_wayPointList;
	private int m_currentWaypoint;
	private int m_maxWaypoints;
	private Vector3 m_origPosition;
	private float m_zRotation;
	public GameObject m_GUIObject;
	private static bool initilized = false;
	// Use this for initialization
	void Start () 
	{

		m_wayPointList = new List<Transform>();
		m_maxWaypoints = m_wayPointListParent.transform.childCount;
		m_currentWaypoint = 0;

		foreach (Transform child in m_wayPointListParent.transform)
		{
			m_wayPointList.Add(child);
		}

		for(int i = 0; i < m_wayPointList.Count; i++)
		{
			// The children are unparented in a second loop because changing parents inside the
			// foreach over the same transform would change the children being enumerated. Detached
			// waypoints stay fixed in world space.
			m_wayPointList[i].transform.parent = null;
		}

		m_origPosition = transform.position;

		
		Instantiate(m_GUIObject);

	}
	
	// Update is called once per frame
	void Update () 
	{
		m_prop.transform.Rotate(Vector3.up, 900.0f * Time.deltaTime);
		
		transform.position = Vector3.MoveTowards(transform.position, m_wayPointList[m_currentWaypoint].position ,15.0f * Time.deltaTime);
		// Exact equality works here because MoveTowards returns the target itself once the target
		// is within one step.
		if(transform.position.Equals(m_wayPointList[m_currentWaypoint].position))
		{
			if(m_currentWaypoint < m_maxWaypoints - 1)
			{
				m_currentWaypoint++;
			}
			else
			{
				Reset();
			}
		}
	
		// Skipped at the last waypoint, where there is no next waypoint, so the bank angle holds
		// there.
		if(m_currentWaypoint < m_maxWaypoints - 1)
		{
			CheckRotation();
		}
		
		SetRotation();
	}

	private void Reset()
	{
		transform.position = m_origPosition;
		m_currentWaypoint = 0;
	}

	public void StartHelecopter()
	{
		m_start = true;
	}

	private void CheckRotation()
	{
		// If the next waypoint lies more than 3 units toward +x, the helicopter banks toward -30
		// degrees. If it lies more than 3 units toward -x, it banks toward +30, and otherwise it
		// levels out. Lerp by deltaTime closes a fraction of the gap each frame.
		float diffx = (m_wayPointList[m_currentWaypoint].position.x - m_wayPointList[m_currentWaypoint + 1].position.x);
		
		if((diffx < -3.0f) || (diffx > 3.0f) )
		{
			if (diffx < -3.0f)
			{
				m_zRotation = Mathf.Lerp(m_zRotation, -30.0f, Time.deltaTime);
			}
			if (diffx > 3.0f)
			{
				m_zRotation = Mathf.Lerp(m_zRotation, 30.0f, Time.deltaTime);
			}
		}
		else
		{
			m_zRotation = Mathf.Lerp(m_zRotation, 0.0f, Time.deltaTime);
		}
	}

	private void SetRotation()
	{
		transform.rotation = Quaternion.Euler(transform.rotation.eulerAngles.x, transform.rotation.eulerAngles.y, m_zRotation);
	}

	public bool GetStart()
	{
		return m_start;
	}

}
