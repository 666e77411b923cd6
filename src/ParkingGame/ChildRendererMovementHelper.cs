/*
 * Snap places this object by the combined bounds of every Renderer on it and its children, so that
 * the bottom of that box rests on the road.
 */
using UnityEngine;

namespace ParkingGame{
	public class ChildRendererMovementHelper : MovementHelper {

		private Bounds rendererBounds;
		protected Vector3 boundsOffset;

		protected virtual void CalculateBounds(){
			rendererBounds = new Bounds();
			Renderer[] renderers = this.GetComponentsInChildren<Renderer> ();
			foreach (Renderer rendererItem in renderers) {
				// A default Bounds means no renderer has been taken yet. The first renderer seeds
				// the box, because encapsulating into the default box would also pull in the
				// origin.
				if (rendererBounds == new Bounds ()) {
					rendererBounds = rendererItem.bounds;
				} else {
					rendererBounds.Encapsulate (rendererItem.bounds);
				}
			}
			boundsOffset = this.transform.position - rendererBounds.center;
		}

		protected override float CalculateGroundOffset(){
			CalculateBounds ();
			if (rendererBounds != new Bounds () && Road.Instance != null) {
				// Example: road y 0, pivot y 1, bounds center 1.5, extents 0.5. boundsOffset.y is
				// -0.5, so the result is 0 - 0.5 + 0.5 = 0, which puts the box bottom on the road.
				return (Road.Instance.transform.position + new Vector3 (0f, this.boundsOffset.y, 0f) + new Vector3 (0f, this.rendererBounds.extents.y, 0f)).y;
			} else {
				return this.transform.position.y;
			}
		}
	}
}
