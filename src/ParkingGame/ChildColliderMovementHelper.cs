/*
 * Snap takes its ground height from the road alone: Road.Instance's world y, or the object's own
 * world y when there is no Road; the collider size plays no part here.
 */
using UnityEngine;

namespace ParkingGame{
	public class ChildColliderMovementHelper : MovementHelper {

		public Color gizmoColorBase = new Color(1f, 1f, 1f, 0.1f);
		private Bounds gizmoBounds;

		private BoxCollider collider;

		private BoxCollider Collider { 
			get {
				if(collider == null){
					collider = GetComponent<Collider> () as BoxCollider;
				} 
				return collider;
			}
		}

		protected override float CalculateGroundOffset(){
			if (Road.Instance != null) {
				return Road.Instance.transform.position.y;
			} else {
				return this.transform.position.y;
			}
		}
	}
}
