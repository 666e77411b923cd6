/*
 * At Start, sets the object's world position to zero, its rotation to identity and its scale to
 * one, then reattaches it to its former parent.
 */
using UnityEngine;

public class ResetTransformAtStart : MonoBehaviour {

	void Start () 
    {
        Transform p = transform.parent;

        transform.parent = null;

        transform.position = Vector3.zero;
        transform.localRotation = Quaternion.identity;
        transform.localScale = Vector3.one;
        
        // Assigning parent keeps the world pose, so the local values are adjusted to match.
        transform.parent = p;
	}
}
