using System.Collections.Generic;
using UnityEngine;
using ParkingGame.Levels;

namespace ParkingGame.Waypoints
{
	/// <summary>
	/// One point of a waypoint group. The vehicle visits it by driving into its trigger; WaypointManager
	/// decides whether the visit counts (order of the group). Shows itself through an instance of the
	/// waypointVisual prefab, faded by SetActive.
	/// </summary>
	public class Waypoint : LevelElement
	{
		/// <summary>
		/// Prefab of the visual; an instance is made in Start and placed on the waypoint.
		/// </summary>
		public WaypointVisual waypointVisual;

		[HideInInspector]
		public WaypointVisual waypointVisualInstance;

		/// <summary>
		/// The group (WaypointGroup.ID) and the place in it; saved with the level so groups can gather
		/// their points again after loading.
		/// </summary>
		public int groupID = -1;
		public int index;

		private bool visited;
		private float visibility = 1f;

		public bool Visited
		{
			get { return visited; }
		}

		protected virtual void Start()
		{
			if (waypointVisual != null)
			{
				waypointVisualInstance = Instantiate(waypointVisual) as WaypointVisual;
				waypointVisualInstance.transform.parent = transform;
				waypointVisualInstance.transform.rotation = transform.rotation;
				waypointVisualInstance.Position = transform.position;
				BoxCollider box = GetComponent<BoxCollider>();
				if (box != null)
				{
					waypointVisualInstance.Size = Vector3.Scale(box.size, transform.lossyScale);
				}
			}
			// The manager may have set the visibility before the visual existed.
			SetActive(visibility);
		}

		private void OnTriggerEnter(Collider other)
		{
			if (other.gameObject.layer == LayerMask.NameToLayer("Vehicle") && WaypointManager.Instance != null)
			{
				WaypointManager.Instance.HandleWaypointEntered(this);
			}
		}

		/// <summary>
		/// Marks the waypoint visited and hides it; WaypointColorChange parts switch to their visited material.
		/// </summary>
		public virtual void VisitWaypoint()
		{
			visited = true;
			BroadcastMessage("ChangeMaterial", SendMessageOptions.DontRequireReceiver);
			SetActive(0f);
		}

		/// <summary>
		/// Back to not visited (restart).
		/// </summary>
		public void ResetWaypoint()
		{
			visited = false;
		}

		/// <summary>
		/// 1 shows the waypoint fully, 0 hides it; values between fade the visual of waypoints ahead.
		/// </summary>
		public virtual void SetActive(float visibility)
		{
			this.visibility = visibility;
			if (waypointVisualInstance != null)
			{
				waypointVisualInstance.Enabled = visibility > 0f;
				if (visibility > 0f)
				{
					waypointVisualInstance.Visibility = visibility;
				}
			}
		}

		protected override void ElementParametersSaving()
		{
			base.ElementParametersSaving();
			if (elementParameters == null)
			{
				elementParameters = new Dictionary<object, object>();
			}
			elementParameters["groupID"] = groupID;
			elementParameters["index"] = index;
		}

		protected override void ElementParametersLoaded()
		{
			base.ElementParametersLoaded();
			object temp;
			if (elementParameters.TryGetValue("groupID", out temp))
			{
				groupID = (int)temp;
			}
			if (elementParameters.TryGetValue("index", out temp))
			{
				index = (int)temp;
			}
		}
	}
}
