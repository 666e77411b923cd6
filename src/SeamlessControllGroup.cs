/*
 * Routes touches to Pedal controls the same way SeamlessButtonGroup does for TouchSurfaces: a
 * touch presses the control whose collider rectangle contains it, and sliding hands the press to
 * the next one. The CorneredElement is always taken from this object, and the rectangles are
 * rebuilt when it reports placement or when Initialize runs.
 */
using System;
using UnityEngine;


public class SeamlessControllGroup : GUIMember
{
	public Pedal[] controlls;
	private Rect[] buttonAreas;
	private CorneredElement corneredElement;
	/// <summary>
	/// Index of the pressed pedal; -1 when the touch is outside every rectangle.
	/// </summary>
	private int currentIndex = -1;

	protected override void Awake(){
		base.Awake();
		corneredElement = GetComponent<CorneredElement>();
		if(corneredElement != null){
			corneredElement.ElementPlaced += InitButtonAreas;
		}
	}

	void OnDestroy () {
		if(corneredElement != null){
			corneredElement.ElementPlaced -= InitButtonAreas;
		}
	}

	public void InitButtonAreas(){
		buttonAreas = new Rect[controlls.Length];
		for(int i=0;i<controlls.Length;i++){
			BoxCollider col = controlls[i].GetComponent<BoxCollider>();
			// Bounds are only valid while the collider is enabled; it is disabled again so the
			// pedal is driven only through this group.
			col.enabled = true;
			buttonAreas[i] = new Rect(col.bounds.min.x,col.bounds.min.y,col.bounds.size.x,col.bounds.size.y);
			col.enabled = false;
		}
	}

	public override void Initialize(){
		base.Initialize();
		InitButtonAreas();
	}

	public override void HandleColliderTouchDown(ObserverTouch touch){
		base.HandleColliderTouchDown(touch);
		currentIndex = GetAreaIndex(touch.worldPosition);
		PressCurrent(touch);
	}

	public override void HandleColliderMoving(ObserverTouch touch){
		base.HandleColliderMoving(touch);
		int areaIndexCandidate = GetAreaIndex(touch.worldPosition);
		// A change of area releases the old pedal before pressing the new one, so at most one is
		// held.
		if(areaIndexCandidate != currentIndex){
			ReleasePrevious(touch);
			currentIndex = areaIndexCandidate;
			PressCurrent(touch);
		}
	}

	public override void HandleColliderTouchUp(ObserverTouch touch){
		base.HandleColliderTouchUp(touch);
		ReleasePrevious(touch);
	}

	public override void HandleColliderTouchCancel(ObserverTouch touch){
		base.HandleColliderTouchCancel(touch);
		ReleasePrevious(touch);
	}

	private void ReleasePrevious(ObserverTouch touch){
		if(currentIndex != -1){
			controlls[currentIndex].HandleColliderTouchUp(touch);
		}
	}

	private void PressCurrent(ObserverTouch touch){
		if(currentIndex != -1){
			controlls[currentIndex].HandleColliderTouchDown(touch);
		}
	}

	private int GetAreaIndex(Vector3 position){
		int area = -1;
		for(int i=0;i<buttonAreas.Length;i++){
			// Tested on x and y only; the first matching pedal wins.
			if(buttonAreas[i].Contains(position)){
				area = i;
				break;
			}
		}
		return area;
	}
}
