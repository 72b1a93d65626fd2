using UnityEngine;

/// <summary>
/// Holds the power-up and upgrade objects.
/// </summary>
public class PowerUpManager : MonoBehaviour 
{
	public GameObject m_rocketsButton;
	public GameObject m_bubbleButton;
	public GameObject m_rocketObject;
	public GameObject m_bubbleObject;

	//Speed upgrades
	public GameObject m_speed1Obj;
	public GameObject m_speed2Obj;
	//Agility upgrades
	public GameObject m_Agil1Obj;
	public GameObject m_Agil2Obj;

	// Use this for initialization
	void Start () 
	{
		// Needs a parent object, otherwise Start throws.
		GameObject obj = transform.parent.gameObject;
		Debug.Log(obj.name);
	}

	private void MakeRocket()
	{

	}

	// Update is called once per frame
	void Update () 
	{
	
	}
}
