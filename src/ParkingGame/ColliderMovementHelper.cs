/*
 * Snaps a box-collider object so that its collider bottom meets the road, and draws the box and a
 * red forward ray as gizmos.
 */
using UnityEngine;

namespace ParkingGame{
	public class ColliderMovementHelper : MovementHelper {

		public Color gizmoColorBase = new Color(1f, 1f, 1f, 0.5f);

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
			if (Collider != null && Road.Instance != null) {
				// The Collider property call before this line fills the collider field that the
				// formula reads directly. Example: road y 0, size.y 2, scale.y 1, center.y 0.5
				// gives 0 + 1 - 0.5 = 0.5.
				return Road.Instance.transform.position.y + this.collider.size.y / 2  * this.transform.localScale.y - collider.center.y;
			} else {
				return this.transform.position.y;
			}
		}

		public void OnDrawGizmos(){
			Gizmos.matrix = this.transform.localToWorldMatrix;
			Gizmos.color = gizmoColorBase;
			// Collider.center is evaluated before this.collider.size, so the field is already
			// filled when it is read.
			Gizmos.DrawCube (Vector3.zero + Collider.center, this.collider.size);

			Gizmos.color = Color.red;
			Gizmos.matrix = Matrix4x4.identity;
			Gizmos.DrawRay (this.transform.position + Collider.center + this.transform.forward * (collider.size.z / 2) * this.transform.localScale.z, this.transform.forward * 2);
		}
	}
}
