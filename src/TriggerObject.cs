/*
 * Republishes Unity's trigger enter and exit callbacks as C# events that carry the other collider.
 */
using System;
using UnityEngine;

public class TriggerObject : MonoBehaviour
{
	public event Action<Collider> TriggerEnter;
	public event Action<Collider> TriggerExit;

	void OnTriggerEnter(Collider collider)
	{
		CallTriggerEnter(collider);
	}

	void OnTriggerExit(Collider collider)
	{
		CallTriggerExit(collider);
	}

	private void CallTriggerEnter(Collider collider)
	{
		// The null check skips raising the event when nothing is subscribed.
		if (TriggerEnter != null)
		{
			TriggerEnter(collider);
		}
	}

	private void CallTriggerExit(Collider collider)
	{
		if (TriggerExit != null)
		{
			TriggerExit(collider);
		}
	}
}
