/*
 * Holds one inspector-set amount; Start does nothing.
 */
using UnityEngine;

public class debugScript : MonoBehaviour {

    public int m_amount;
    
	void Start () {
    }
	
}
