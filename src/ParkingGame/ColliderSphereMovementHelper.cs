/*
 * Sphere-collider counterpart of the box helper. The ground height uses the collider radius, the
 * local scale and the center, and the gizmos draw the sphere and a red forward ray.
 */
using UnityEngine;

namespace ParkingGame{
	public class ColliderSphereMovementHelper : MovementHelper {

		public Color gizmoColorBase = new Color(1f, 1f, 1f, 0.5f);

		private SphereCollider collider;

		private SphereCollider Collider { 
			get {
				if(collider == null){
					collider = GetComponent<Collider> () as SphereCollider;
				} 
				return collider;
			}
		}

		protected override float CalculateGroundOffset(){
			// The property call fills the collider field before the direct reads that follow.
			// Without a SphereCollider or a Road, the object's world y is returned.
			if (Collider != null && Road.Instance != null) {
				return Road.Instance.transform.position.y + this.collider.radius / 2  * this.transform.localScale.y - collider.center.y;
			} else {
				return this.transform.position.y;
			}
		}

		public void OnDrawGizmos(){
			Gizmos.matrix = this.transform.localToWorldMatrix;
			Gizmos.color = gizmoColorBase;
			Gizmos.DrawSphere (Vector3.zero + Collider.center, this.collider.radius);

			Gizmos.color = Color.red;
			Gizmos.matrix = Matrix4x4.identity;
			Gizmos.DrawRay (this.transform.position + Collider.center + this.transform.forward * (collider.radius / 2) * this.transform.localScale.z, this.transform.forward * 2);
		}
	}
}
