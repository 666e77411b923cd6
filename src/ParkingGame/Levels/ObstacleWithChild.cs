/*
 * Saves and restores the local position, rotation and scale of the listed child transforms in the
 * element parameters under the key childrenTransforms, matched by array index.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ParkingGame.Levels {
	public class ObstacleWithChild : LevelElement {

		public Transform[] childTransforms;

		protected override void ElementParametersLoaded ()
		{
			base.ElementParametersLoaded ();

			// The key must be present, or the lookup throws. Saved entries beyond childTransforms
			// are skipped, and children without a saved entry keep their current transform.
			TransformValue[] elementChildTransforms = (TransformValue[])this.elementParameters ["childrenTransforms"];
			for (int i = 0; i < elementChildTransforms.Length; i++) {
				if (childTransforms.Length > i) {
					childTransforms [i].localPosition = elementChildTransforms [i].Position;
					// The stored rotation is read as Euler angles in degrees.
					childTransforms [i].localRotation = Quaternion.Euler (elementChildTransforms [i].Rotation);
					childTransforms [i].localScale = elementChildTransforms [i].Scale;
				}
			}
		}

		protected override void ElementParametersSaving ()
		{
			base.ElementParametersSaving ();

			// The dictionary is created only when it is missing, so entries that base classes
			// already added are kept.
			if (this.elementParameters == null) {
				this.elementParameters = new Dictionary<System.Object, System.Object> ();
			}

			TransformValue[] newElementChildTransforms = new TransformValue[this.childTransforms.Length];
			for (int i = 0; i < newElementChildTransforms.Length; i++) {
				newElementChildTransforms [i] = new TransformValue (childTransforms [i].localPosition, childTransforms [i].localRotation, childTransforms [i].localScale);
			}
			this.elementParameters ["childrenTransforms"] = newElementChildTransforms;
		}
	}
}
