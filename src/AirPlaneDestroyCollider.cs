/*
 * Marks this object's collider with a ColliderTypes value set in the inspector.
 */
using UnityEngine;

public class AirPlaneDestroyCollider : MonoBehaviour
{
    public ColliderTypes colliderType;

}
