/*
 * Gives a list entry a size taken from its BoundsObject's bounds, or zero without one. Those
 * bounds are drawn as green gizmos in the editor.
 */
using ParkingGame;
using UnityEngine;

public class ListElement : MonoBehaviour
{
	public Vector2 Size
	{
		get
		{
			if (this.boundsObject != null)
			{
				return this.boundsObject.Bounds.size;
			}
			return Vector3.zero;
		}
	}

	private void Awake()
	{
		// When none is assigned in the inspector, a BoundsObject on the same game object is used.
		if (this.boundsObject == null)
		{
			this.boundsObject = base.GetComponent<BoundsObject>();
		}
	}

	private void OnDrawGizmos()
	{
		if (this.boundsObject != null)
		{
			Util.DrawBounds(this.boundsObject.Bounds, Color.green);
		}
	}

	public BoundsObject boundsObject;

	public SlideList slideList;
}
