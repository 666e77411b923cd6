/*
 * Base for placeable level objects. It registers with LevelElementManager in Awake and unregisters
 * in OnDestroy, caches child colliders and animation states, and converts to and from
 * LevelElementSerializable. Reading ElementSerializable stores the performance class in the
 * parameters and lets subclasses add theirs through ElementParametersSaving. Assigning it restores
 * the transform and parameters, then calls ElementParametersLoaded. The kept serializable later
 * lets ResetTransformToDefault return to the loaded transform.
 */
using System.Collections.Generic;
using UnityEngine;
using ParkingGame.Gameplay;
using ParkingGame.Levels;

namespace ParkingGame.Levels
{
	public class LevelElement : SerializableTransform
	{
		public Performance.DevicePerformanceClass disabledPerformanceClass = Performance.DevicePerformanceClass.None;

		[HideInInspector]
		public string elementPath;

		[HideInInspector]
		private Collider[] colliders;

		private List<AnimationState> animStates = new List<AnimationState>();

		private LevelElementSerializable elementSerializable;

		protected Dictionary<object, object> elementParameters;

		public LevelElementSerializable ElementSerializable
		{
			get
			{
				LevelElementSerializable ret = new LevelElementSerializable ();
				ret.TransformValue = TransformValue;
				
				if (elementParameters == null)
				{
					elementParameters = new Dictionary<object, object> ();
				}
				
				elementParameters [LevelElementParameters.MinimumPerformanceClass] = disabledPerformanceClass;
				
				// Subclasses add their own keys here, after the performance class has been stored.
				ElementParametersSaving ();
				
				ret.ElementParameters = elementParameters;
				
				return ret;
			}
			set
			{
				elementSerializable = value;
				
				TransformValue = value.TransformValue;
				elementParameters = value.ElementParameters;
				
				// ElementParametersLoaded runs only when parameters exist, so overrides can index
				// the dictionary without a null check.
				if (elementParameters != null)
				{
					if (elementParameters.ContainsKey (LevelElementParameters.MinimumPerformanceClass))
					{
						// Cast back from the boxed enum value that the getter stores under this
						// key.
						disabledPerformanceClass = (Performance.DevicePerformanceClass)elementParameters [LevelElementParameters.MinimumPerformanceClass];
					}
					
					ElementParametersLoaded ();
				}
			}
		}

		public Collider[] Colliders
		{
			get
			{
				return colliders;
			}
		}

		protected virtual void Awake ()
		{
			GetColliders ();
			GetAnimationStates ();
			LevelElementManager.Instance.RegisterClient (this);
		}

		protected virtual void OnDestroy ()
		{
			LevelElementManager.Instance.RemoveClient (this);
		}

		protected virtual void ElementParametersSaving ()
		{
			
		}

		protected virtual void ElementParametersLoaded ()
		{
			
		}

		private void GetColliders ()
		{
			colliders = GetComponentsInChildren <Collider> ();
		}

		private void GetAnimationStates ()
		{
			if (GetComponent <Animation> () != null)
			{
				foreach (AnimationState animState in GetComponent<Animation>())
				{
					animStates.Add (animState);
				}
			}
		}

		public void SetCollidersState (bool state)
		{
			// colliders is filled in Awake; calling this before Awake finds it unset.
			for (int i = 0; i < colliders.Length; i++)
			{
				colliders [i].enabled = state;
			}
		}
		
		public void ResetTransformToDefault ()
		{
			// Does nothing unless the ElementSerializable setter has run.
			if (elementSerializable != null)
			{
				TransformValue = elementSerializable.TransformValue;
			}
		}
		
		public virtual void ResetObjectState ()
		{
			if (GetComponent<Animation> () != null)
			{
				if (GetComponent<Animation> ().isPlaying)
				{
					GetComponent<Animation> ().Stop ();
					GetComponent<Animation> ().Sample ();
				}
				
				// Each clip cached in Awake is played and sampled, then stopped and sampled again,
				// one at a time in cache order.
				foreach (AnimationState animState in animStates)
				{
					GetComponent<Animation> ().Play (animState.name);
					GetComponent<Animation> ().Sample ();

					GetComponent<Animation> ().Stop (animState.name);
					GetComponent<Animation> ().Sample ();
				}
			}
		}
	}
}
