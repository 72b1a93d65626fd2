/*
 * Moves a shield bubble with the helicopter and swaps their parenting on contact. While the
 * helicopter is lifted off, Update copies its horizontal, hover and accel speeds into the bubble's
 * velocity; otherwise it stops the bubble, and it turns the bubble off once landing starts. A
 * collision makes the bubble the parent of a kinematic helicopter, and turning the bubble off
 * reverses both changes.
 */
using UnityEngine;

public class TestBubble : MonoBehaviour {

	private Helecopter hele;

	private bool bubbleOn;
	// Use this for initialization
	void Start () 
	{
		hele = transform.parent.GetComponent<Helecopter>();
		transform.position = hele.gameObject.transform.position;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (hele.GetLandingStarted())
		{
			TurnOffBubble();
		}

		if (hele.GetLiftOff())
		{
			rigidbody.velocity = new Vector3(hele.GetHorizSpeed(), hele.GetHover(), hele.GetAccelSpeed());
		}
		else
		{
			rigidbody.velocity = Vector3.zero; 
		}
	}

	void OnCollisionEnter(Collision _object)
	{
		TurnOnBubble();
	}

	private void TurnOnBubble()
	{
		bubbleOn = true;
		hele.SetKinimetic(true);
		gameObject.transform.parent = null;
		hele.gameObject.transform.parent = gameObject.transform;
	}

	private void TurnOffBubble()
	{
		bubbleOn = false;
		hele.SetKinimetic(false);
		hele.gameObject.transform.parent = null;
		gameObject.transform.parent = hele.gameObject.transform;
	}
}
