/*
 * At Start, sizes the sibling Grid from the first BoundsObject's bounds and this component's
 * bounds size, then adds each active listed object to it.
 */
using UnityEngine;

[RequireComponent(typeof(Grid))]
public class PlaceBoundsObjectsOnGrid : MonoBehaviour
{
	public Bounds bounds;
	public BoundsObject [] boundsObjects;

	private Grid grid;

	void Start () {

		grid = GetComponent<Grid>();

		// The first entry defines the cell size, so it must be present; if it is null, nothing is
		// placed.
		if( boundsObjects.Length > 0 && boundsObjects[0] != null) {
			
			grid.GridCellSize = boundsObjects[0].Bounds;
			grid.Size = bounds.size;

			foreach (BoundsObject b in boundsObjects) {

				// Null or inactive entries take no slot.
				if(b != null && b.gameObject.activeInHierarchy) {

					grid.AddElement(b.gameObject);
				}
			}
		}
	}

	void OnDrawGizmosSelected() {
		ParkingGame.Util.DrawBounds(bounds, Color.blue);
	}
}
