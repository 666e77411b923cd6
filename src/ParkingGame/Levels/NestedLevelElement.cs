/*
 * Converts a transform and a parameter dictionary into a LevelElementSerializable and back.
 * Subclasses fill the parameters in a hook before saving and read them in a hook after loading.
 * Each instance registers with LevelElementManager in Awake and unregisters in OnDestroy.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

namespace ParkingGame.Levels {
	public class NestedLevelElement : SerializableTransform {

		[HideInInspector]
		public string elementPath;
		protected Dictionary<System.Object, System.Object> elementParameters;

		public NestedLevelElement() {
		}

		public LevelElementSerializable ElementSerializable{
			get{
				LevelElementSerializable result = new LevelElementSerializable ();
				result.TransformValue = this.TransformValue;
				// The saving hook runs before the dictionary is attached, so entries added by a
				// subclass end up in the result.
				ElementParametersSaving ();
				result.ElementParameters = this.elementParameters;
				return result;
			}

			set{
				this.TransformValue = value.TransformValue;
				this.elementParameters = value.ElementParameters;
				ElementParametersLoaded ();
			}
		}

		protected virtual void ElementParametersSaving(){
		}

		protected virtual void ElementParametersLoaded(){
		}

		protected virtual void Awake () {
			LevelElementManager.Instance.RegisterClient (this);
		}

		protected virtual void OnDestroy () {
			LevelElementManager.Instance.RemoveClient (this);
		}

		public virtual void ResetObjectState(){}
	}
}
