/*
 * Base for components that respond to touches from an ObserverCollider on this object or a child.
 * The collider is found in Awake and its six touch events are subscribed in Start, so subclasses
 * that override either must call the base method. Handlers do nothing by default; subclasses
 * override the ones they need.
 */
using UnityEngine;

[RequireComponent(typeof(ObserverCollider))]
public abstract class TouchSurface : MonoBehaviour {

	public ObserverCollider observerCollider;

	protected virtual void Awake(){
		if(observerCollider == null) {

			// Looks on this object first, then on its children.
			observerCollider = GetComponentCustom<ObserverCollider>();
		}
	}

	protected virtual void Start(){
		observerCollider.TouchUp				+= HandleColliderTouchUp;
		observerCollider.TouchDown				+= HandleColliderTouchDown;
		observerCollider.TouchCancel			+= HandleColliderTouchCancel;
		observerCollider.BeginMove 				+= HandleColliderBeginMove;
		observerCollider.Moving 				+= HandleColliderMoving;
		observerCollider.EndMove 				+= HandleColliderEndMove;
	}

	/// <summary>
	/// Returns the first component found on this object, otherwise one from its children; this may
	/// be null.
	/// </summary>
	private T GetComponentCustom<T>() where T : Component {

		var component = GetComponent<T>();
		
		if(component == null) {
			
			component = GetComponentInChildren<T>();
		}

		return component;
	}

	/// <summary>
	/// Empty defaults, so subclasses override only the events they need.
	/// </summary>
	public virtual void HandleColliderTouchDown(ObserverTouch touch)			{}
	public virtual void HandleColliderTouchUp(ObserverTouch touch)				{}
	public virtual void HandleColliderBeginMove (ObserverTouch touch)			{}
	public virtual void HandleColliderMoving (ObserverTouch touch)				{}
	public virtual void HandleColliderEndMove (ObserverTouch touch)				{}
	public virtual void HandleColliderTouchCancel(ObserverTouch touch)			{}
}
