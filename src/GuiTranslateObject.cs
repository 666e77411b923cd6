/*
 * Slides an object between a shown spot and a hidden spot, in world or local space. Awake takes
 * the current position as the shown spot, works out the hidden spot from hideOrDeltaPos and turns
 * the component off. Show and Hide set the target, stamp the start time and turn it back on, so
 * Update eases toward the target and turns itself off on arrival.
 */
using UnityEngine;

public class GuiTranslateObject : MonoBehaviour {
	[HideInInspector]
	public Vector3 showPosLocal;
	
	[HideInInspector]
	public Vector3 hidePosLocal;
	[HideInInspector]
	public bool show;
	public float speed = 0.5f;
	
	public bool useLocalPos;
	public Vector3 hideOrDeltaPos;
	public bool delta;
	public bool hideAtAwake;
	public bool showAnimAtAwake;
	public bool disableObjectAfterHide;
	public bool is3D;

	private Vector3 showPos;
	private Vector3 hidePos;
	private Transform trans;
	private float tmpTime;
	private float deltaTime;
    private bool awaked;
	
	private void Awake () {
        awaked = true;
		trans = transform;
		showPos = trans.position;
		showPosLocal = trans.localPosition;
		if( useLocalPos ) {
			if( delta ) {
				// With delta set, the offset is added to the shown spot: a shown spot of (0,100,0)
				// plus (0,-300,0) hides at (0,-200,0).
				hidePos = showPosLocal + hideOrDeltaPos;
			} else {
				hidePos = hideOrDeltaPos;
			}
			
			// For flat interface objects the hidden depth matches the shown depth, so only x and y
			// move.
			if( ! is3D ) {
				hidePos.z = showPosLocal.z;
			}
			
			if( hideAtAwake ) {
				show = false;
				trans.localPosition = hidePos;
			}
			// Update stays off until Show or Hide; with showAnimAtAwake, Show turns it back on,
			// starting from the hidden spot.
			enabled = false;
			if( showAnimAtAwake ) {
				trans.localPosition = hidePos;
				Show();
			}
		} else {
			if( delta ) {
				hidePos = showPos + hideOrDeltaPos;
			} else {
				hidePos = hideOrDeltaPos;
			}
			
			if( ! is3D ) {
				hidePos.z = showPos.z;
			}
			
			if( hideAtAwake ) {
				show = false;
				trans.position = hidePos;
			}
			enabled = false;
			if( showAnimAtAwake ) {
				trans.position = hidePos;
				Show();
			}
		}
		hidePosLocal = hidePos;
	}
	
	public void TranslateObject (Vector3 del)
    {
        // Before Awake the targets are unset, and Awake will read the moved position anyway.
        if (awaked)
        {
            showPos += del;
            showPosLocal += del;
            hidePos += del;
        }
		transform.Translate( del );
	}
	
	public void Show () {
		tmpTime = Time.realtimeSinceStartup;
		show = true;
		
		enabled = true;
	}
	public void Hide () {
		tmpTime = Time.realtimeSinceStartup;
		show = false;
		
		enabled = true;
	}
	
	private void Update () {
		deltaTime = Time.realtimeSinceStartup - tmpTime;
		
		if( useLocalPos ) {
			if( show ) {
				if( Vector3.Distance( trans.localPosition, showPosLocal ) > 0.03f ) {
					// The blend grows with the time since Show or Hide. At speed 0.5, one second
					// in, each frame covers half the remaining gap; from two seconds on, Lerp
					// clamps to 1 and lands on the target.
					trans.localPosition = Vector3.Lerp( trans.localPosition, showPosLocal, deltaTime * speed );
				} else {
					trans.localPosition = showPosLocal;
					enabled = false;
				}
			} else {
				if( Vector3.Distance( trans.localPosition, hidePos ) > 0.03f ) {
					trans.localPosition = Vector3.Lerp( trans.localPosition, hidePos, deltaTime * speed );
				} else {
					trans.localPosition = hidePos;
					enabled = false;
					if( disableObjectAfterHide ) {
						gameObject.SetActive( false );
					}
				}
			}
		} else {
			if( show ) {
				if( Vector3.Distance( trans.position, showPos ) > 0.03f ) {
					trans.position = Vector3.Lerp( trans.position, showPos, deltaTime * speed );
				} else {
					trans.position = showPos;
					enabled = false;
				}
			} else {
				if( Vector3.Distance( trans.position, hidePos ) > 0.03f ) {
					trans.position = Vector3.Lerp( trans.position, hidePos, deltaTime * speed );
				} else {
					trans.position = hidePos;
					enabled = false;
					if( disableObjectAfterHide ) {
						gameObject.SetActive( false );
					}
				}
			}
		}
	}
	
	public void FixShowPos () {
		if( useLocalPos ) {
			trans.localPosition = showPosLocal;
		} else {
			trans.position = showPos;
		}
		enabled = false;
	}
}
