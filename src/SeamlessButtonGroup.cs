/*
 * Makes one touch surface act as several buttons by routing touches to whichever child control's
 * rectangle contains the touch point. A finger sliding across the group releases the old control
 * and presses the new one without lifting. The rectangles come from each control's BoxCollider and
 * are rebuilt when the CorneredElement reports placement or when Initialize runs. Moving or
 * touching outside every rectangle leaves no control pressed.
 */
using System;
using UnityEngine;


public class SeamlessButtonGroup : GUIMember
{
	public TouchSurface[] controlls;
	private Rect[] buttonAreas;
	public CorneredElement corneredElement;
	/// <summary>
	/// Index into controlls of the pressed control; -1 means none.
	/// </summary>
	private int currentIndex = -1;

	protected override void Awake(){
		base.Awake();
		// Falls back to a CorneredElement on the same object when none is assigned.
		if(corneredElement == null) {
			corneredElement = GetComponent<CorneredElement>();
		}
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
			// The collider is enabled only while its bounds are read, because a disabled collider
			// reports empty bounds. It is left disabled afterwards.
			col.enabled = true;
			// Only x and y are kept; hit tests ignore depth.
			buttonAreas[i] = new Rect(col.bounds.min.x,col.bounds.min.y,col.bounds.size.x,col.bounds.size.y);
			col.enabled = false;
		}
	}

	public override void Initialize(){
		base.Initialize();
		InitButtonAreas();
	}

	void OnDrawGizmos() {
		if(buttonAreas != null){
			for(int i=0;i<buttonAreas.Length;i++){
				ParkingGame.Util.DrawRect(buttonAreas[i], Color.red, -5);
			}
		}
	}

	public override void HandleColliderTouchDown(ObserverTouch touch){
		base.HandleColliderTouchDown(touch);
		currentIndex = GetAreaIndex(touch.worldPosition);
		PressCurrent(touch);
	}

	public override void HandleColliderMoving(ObserverTouch touch){
		base.HandleColliderMoving(touch);
		int areaIndexCandidate = GetAreaIndex(touch.worldPosition);
		// Switches controls only when the touch crosses into a different rectangle or leaves them
		// all.
		if(areaIndexCandidate != currentIndex){
			ReleasePrevious(touch);
			currentIndex = areaIndexCandidate;
			PressCurrent(touch);
		}
	}

	public override void HandleColliderTouchUp(ObserverTouch touch){
		base.HandleColliderTouchUp(touch);
		// Releases the pressed control, if any.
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
			// Rect.Contains uses only the position's x and y; where rectangles overlap, the first
			// in array order wins.
			if(buttonAreas[i].Contains(position)){
				area = i;
				break;
			}
		}
		return area;
	}
}
