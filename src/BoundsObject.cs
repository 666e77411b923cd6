/*
 * Works out a world-space box for an object, taken from the mode-selected source: its renderers,
 * its collider, other BoundsObjects, or a box set relative to its transform. The optional margin
 * then grows that box. Bounds recomputes on every read. TransformOffset gives the planar distance
 * from the transform position to the box center, which lets a caller put the box center, not the
 * pivot, on a target point.
 */
using UnityEngine;


public class BoundsObject : MonoBehaviour
{
	public enum BoundsCalculation{
		AllRenderers,
		MainRenderer,
		SelectedRenderers,
		MainCollider,
		BoundsObjects,
		BoundsRelative
	}

	public BoundsCalculation boundsMode;

	public MeshRenderer[] renderers;

	public BoundsObject[] boundsObjects;

	public Margin margin = new Margin();

	public Bounds bounds;

	private bool isInitialized;
	Vector3 transformOffset;
	private Bounds boundsCalculated;

	private Renderer rendererThis;

	//outsiders
	public Bounds Bounds {
		get {
			CalculateBounds();
			return boundsCalculated;
		}
	}
	/// <summary>
	/// Uses the last computed box without recalculating; z is zeroed so the offset acts only in the
	/// XY plane.
	/// </summary>
	public Vector3 TransformOffsetLast {
		get {
			transformOffset = transform.position - boundsCalculated.center;
			transformOffset.z = 0;
			return transformOffset;
		}
	}
	public Vector3 TransformOffset {
		get {
			CalculateBounds();
			// A default Bounds (zero center and size) is treated as "nothing computed", giving a
			// zero offset.
			if(boundsCalculated != default(Bounds)) {
				transformOffset = transform.position - boundsCalculated.center;
				transformOffset.z = 0;
				return transformOffset;
			}
			else {
				
				return Vector3.zero;
			}
		}
	}
	public Renderer Renderer {
		get {
			if(rendererThis == null) {

				rendererThis = GetComponent<Renderer>();
			}
			return rendererThis;
		}
	}
	public Collider Collider {
		get {
			if(colliderThis == null) {
				
				colliderThis = GetComponent<Collider>();
			}
			return colliderThis;
		}
	}

	private Collider colliderThis;

	protected virtual void Start () {
		Init();
	}

	public void Init(){
		if(!isInitialized){
			InitRenderers();
			CalculateBounds();
			isInitialized = true;
		}
	}
	
	/// <summary>
	/// In MainRenderer and MainCollider modes, the previous boundsCalculated is kept when the
	/// component is missing. The margin is applied after the mode's box is set.
	/// </summary>
	protected virtual void CalculateBounds () {
		switch (boundsMode) {
			case BoundsCalculation.MainRenderer:
				if(Renderer != null) {
					
					boundsCalculated = Renderer.bounds;
				}
				break;
			case BoundsCalculation.AllRenderers:
				boundsCalculated = ParkingGame.Util.CalculateObjectBounds(gameObject);
				break;
			case BoundsCalculation.SelectedRenderers:
				boundsCalculated = ParkingGame.Util.CalculateObjectBounds(renderers);
				break;
			case BoundsCalculation.MainCollider:
				if(Collider != null) {

					boundsCalculated = Collider.bounds;
				}
				break;
			case BoundsCalculation.BoundsObjects:
				boundsCalculated = CalculateTotalBoundsObjects();
				break;
			case BoundsCalculation.BoundsRelative:
				// Example: bounds center (1,0,0), size (2,2,0), position (5,2,0), lossyScale
				// (3,1,1) give center (6,2,0) and size (6,2,0).
				boundsCalculated = new Bounds(bounds.center + transform.position, Vector3.Scale(bounds.size , transform.lossyScale));
				break;
			default:
				break;
		}

		if(margin != null) {

			ModifyByMargin();
		}
	}

	private Bounds CalculateTotalBoundsObjects () {

		// An empty boundsObjects array returns this default, zero-sized box.
		Bounds boundsOut = new Bounds();
		
		if(boundsObjects.Length > 0) {
			
			boundsOut = boundsObjects[0].Bounds;
			boundsOut = new Bounds(boundsOut.center,boundsObjects[0].Bounds.size);

			for(int i=1;i<boundsObjects.Length;i++) {

				// Encapsulate grows the box so it covers every listed object's bounds.
				boundsOut.Encapsulate(boundsObjects[i].Bounds);
			}
		}
		return boundsOut;
	}

	private void ModifyByMargin() {

		// Example: marginLeft 2 and marginRight 2 leave center.x unchanged and add 4 to size.x.
		// Top and bottom work the same way on y, and z is never touched.
		boundsCalculated.center += new Vector3((margin.marginLeft - margin.marginRight)/2, (margin.marginTop - margin.marginBottom)/2,0);
		boundsCalculated.size += new Vector3(margin.marginLeft + margin.marginRight, margin.marginTop + margin.marginBottom, 0);
	}

	private void InitRenderers() {
		switch (boundsMode) {
			case BoundsCalculation.AllRenderers:
				// AllRenderers mode calculates from the gameObject and does not read this array.
				renderers = null;
				break;
			default:
			break;
		}
	}
}
