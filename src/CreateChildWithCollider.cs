/*
 * Inspector data only: a child object, a collider kind, a size and a Y flag.
 */
using UnityEngine;

public class CreateChildWithCollider : MonoBehaviour
{
	public GameObject child;
	public ColliderTypes colliderType;
	public bool changeY = false;
	public Vector3 colliderSize;

	public enum ColliderTypes
	{
		box,
		mesh,
		capsuleTree
	}
}
