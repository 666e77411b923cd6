/*
 * Places an object on the road in edit mode. Snap replaces only the local y, using the height from
 * CalculateGroundOffset, which subclasses override to measure the object by its collider or its
 * renderers. The class also carries rotation and grid settings for editing.
 */
using UnityEngine;
using ParkingGame.Levels;

namespace ParkingGame {
	[ExecuteInEditMode]
	public class MovementHelper : MonoBehaviour {

		public string parentTagName;

		protected Vector3 rendererAnchorOffset;
		protected Renderer usedRenderer;


		private Vector3 prevPositionLocal;
		private Vector3 prevPosition;
		private Quaternion prevRotation;
		private Vector3 prevScale;

		public bool setInHierarchy = true;

		public bool snapRotation = true;
		public float rotationY;
		private float prevRotationY;
		public static float rotationStep = 1f;

		[SerializeField]
		private float gridSizeLocal = 0.01f;

		public float GridSize{
			get {
				return gridSizeLocal;
			}
			set {
				gridSizeLocal = value;
			}
		}

		private LevelElement levelElement;


		public bool snapHeight = true;

		public float RotationY{ get {
				return rotationY;
			}

			set {
				rotationY = value;
				// Only the y Euler angle is replaced; x and z are read back from the current local
				// rotation.
				Vector3 rotation = this.transform.localRotation.eulerAngles;
				rotation.y = value;
				this.transform.localRotation = Quaternion.Euler (rotation);
			}
		}

		public void Snap(){
			Vector3 pos = this.transform.localPosition;

			float heightOffset = this.CalculateGroundOffset();

			pos.y = heightOffset;

			this.transform.localPosition = pos;
		}

		private float Round (float input, float step){
			if (step != 0) {
				return step * Mathf.Round (input / step);
			} else {
				return 0;
			}
		}

		protected virtual float CalculateGroundOffset(){
			Debug.Log ("CALC");
			// With a Renderer, the object is lifted by half its world bounds height plus
			// rendererAnchorOffset.y. For example, a road at 2 with extents.y 0.5 and a zero
			// anchor offset gives 2.5.
			if (this.GetComponent<Renderer> () != null && Road.Instance != null) {

				return Road.Instance.transform.position.y + this.GetComponent<Renderer> ().bounds.extents.y + rendererAnchorOffset.y;

			} else if (Road.Instance != null) {

				return Road.Instance.transform.position.y;

			} else {

				// Without a Road, the current local y is returned, so Snap leaves the height
				// unchanged.
				return this.transform.localPosition.y;

			}
		}
	}
}
