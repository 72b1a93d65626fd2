/*
 * Takes its index from the digit that starts its parent's name.
 */
using UnityEngine;

public class StageTextureController : MonoBehaviour
{
    int index;

    void Start()
    {
        index = (int)char.GetNumericValue(transform.parent.name[0]);
    }
}
