/*
 * Halves this object's local scale at start on tablets.
 */
using UnityEngine;

public class NADSDeviceScale : MonoBehaviour {
    void Start () {
        if(NPUtility.IsTablet())
            transform.localScale /= 2.0f;
	}
}
