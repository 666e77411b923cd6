/*
 * Caches this object's Transform, Collider, Renderer and Rigidbody in public fields that hide the
 * inherited properties. Reset and Awake fill these fields.
 */
using UnityEngine;

public class StoringMonoBehaviour : MonoBehaviour
{
	[HideInInspector]
	public new Transform transform;

	[HideInInspector]
	public new Collider collider;

	[HideInInspector]
	public new Renderer renderer;

#pragma warning disable CS0109
	[HideInInspector]
	public new Rigidbody rigidbody;
#pragma warning restore CS0109

	protected virtual void Reset()
	{
		InitMonoBehaviourVariables();
	}

	protected virtual void Awake()
	{
		InitMonoBehaviourVariables();
	}

	/// <summary>
	/// A missing component leaves its field null. Subclasses that override Awake or Reset must call
	/// base to fill the cache.
	/// </summary>
	void InitMonoBehaviourVariables()
	{
		transform = gameObject.transform;
		collider = gameObject.GetComponent<Collider>();
		renderer = gameObject.GetComponent<Renderer>();
		rigidbody = gameObject.GetComponent<Rigidbody>();
	}
}
