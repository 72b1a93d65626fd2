using UnityEngine;

/// <summary>
/// Spins the star at a full turn per second around the up axis.
/// </summary>
public class StarScript : MonoBehaviour {


	// Use this for initialization
	void Start () {

    }
	
	// Update is called once per frame
	void Update () {
        transform.Rotate(Vector3.up, 360*Time.deltaTime);	
	}

    public void CollectStar()
    {
       
    }
}
