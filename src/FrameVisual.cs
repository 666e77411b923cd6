/*
 * Builds a rectangular outline around the transform from four corner pieces and four side pieces,
 * sized to match Size. Setting Size stores it and runs SetupFrame, which instantiates the eight
 * pieces on the first call and only moves, rotates and rescales them on later calls. On that first
 * call it collects the pieces' renderers into the inherited renderers array and calls
 * InitMaterials. Awake switches the tint property name to "_Color" before running the base Awake.
 */
using UnityEngine;
using System.Collections.Generic;
using ParkingGame;

public class FrameVisual : ParticleWaypointVisual
{
	/// <summary>
	/// Slots 0-3 hold the corners, 4-7 the sides; a null slot means that piece has not been created
	/// yet.
	/// </summary>
	GameObject[] frameObjects = new GameObject[8];
	List<Renderer> frameRenderers = new List<Renderer>();
	
	Bounds cornerBounds;
	Material mat;
	Vector3 size;
	public GameObject frameSide;
	public GameObject frameCorner;
	
	public override Vector3 Size {
		get {
			return size;
		}
		set {
			size = value;
			SetupFrame ();
		}
	}
	
	public override Vector3 Position {
		get {
			return transform.position;
		}
		set {
			transform.position = value;
		}
	}
	
	public override bool Enabled {
		get {
			return gameObject.activeInHierarchy;
		}
		set {
			if (gameObject.activeInHierarchy != value)
				gameObject.SetActive (value);
		}
	}
	protected override void Awake ()
	{
		// Assigned before base.Awake runs, so anything the base Awake does with the property name
		// sees "_Color".
		materialColorPorperty = "_Color";
		base.Awake ();
	}
	
	private void SetupFrame ()
	{
		// Corner bounds are measured once from a temporary instance and cached; default(Bounds)
		// marks them as not measured yet.
		if (cornerBounds == default(Bounds)) {
			GameObject tempGameObject = Instantiate (frameCorner)as GameObject;
			cornerBounds = Util.CalculateObjectBounds (tempGameObject);
			Destroy (tempGameObject);
		}
		
		bool firstTime = frameObjects [0] == null;
		// Places each corner's center so its outer edge meets the frame edge: Size (4,0,6) with
		// corner extents 0.5 gives (1.5,y,2.5). The sign flips then visit front-right, front-left,
		// back-left and back-right.
		Vector3 startingPosition = Size / 2 - cornerBounds.extents;
		CreateCornerTile (startingPosition, transform, 0, "FrontRight", 0);
		startingPosition.x *= -1;
		CreateCornerTile (startingPosition, transform, 270, "FrontLeft", 1);
		startingPosition.z *= -1;
		CreateCornerTile (startingPosition, transform, 180, "BackLeft", 2);
		startingPosition.x *= -1;
		CreateCornerTile (startingPosition, transform, 90, "BackRight", 3);
		
		// Sides sit at edge midpoints, stretched to the edge length minus two corner widths
		// (Size.x 4, corner width 1 gives 2). The length is passed as a z size, and front and back
		// are turned 90 degrees so that stretch lies along x.
		CreateOutlineTile (Vector3.forward * Size.z / 2, 0, Size.x - cornerBounds.size.x * 2, 90, transform, "Front", 4);
		CreateOutlineTile (Vector3.left * Size.x / 2, 0, Size.z - cornerBounds.size.z * 2, 0, transform, "Left", 5);
		CreateOutlineTile (Vector3.right * Size.x / 2, 0, Size.z - cornerBounds.size.z * 2, 0, transform, "Right", 6);
		CreateOutlineTile (Vector3.back * Size.z / 2, 0, Size.x - cornerBounds.size.x * 2, 90, transform, "Back", 7);
		
		// Only the first build hands renderers to the base class; later size changes reuse the
		// same pieces and materials.
		if (firstTime) {
			renderers = frameRenderers.ToArray ();
			InitMaterials ();
		}
	}
	
	private void CreateOutlineTile (Vector3 position, float xSize, float zSize, float yRotation, Transform outlineParent, string name, int objectIndex)
	{
		GameObject tile;
		if (frameObjects [objectIndex] == null) {
			tile = Instantiate (frameSide)as GameObject;
			frameRenderers.AddRange (tile.GetComponentsInChildren<Renderer> ());
			frameObjects [objectIndex] = tile;
			tile.name = name;
			tile.transform.parent = outlineParent;
		} else {
			tile = frameObjects [objectIndex];
		}
		
		Vector3 scale = tile.transform.localScale;
		// Measured in the prefab's orientation so the bounds line up with the current scale.
		tile.transform.rotation = frameSide.transform.rotation;
		Bounds sideBounds = Util.CalculateObjectBounds (tile);
		
		if (xSize != 0)
			scale.x = xSize / sideBounds.size.x * scale.x;
		if (zSize != 0)
			scale.z = zSize / sideBounds.size.z * scale.z;
		
		tile.transform.localPosition = position;
		// Rotation is added to the prefab's world yaw, so calling again gives the same result.
		Vector3 euler = frameSide.transform.rotation.eulerAngles;
		euler.y += yRotation;
		tile.transform.localRotation = Quaternion.Euler (euler);
		tile.transform.localScale = scale;
		Vector3 localPosition = tile.transform.localPosition;
		// Height is zeroed so every side sits at the frame's own level.
		localPosition.y = 0;
		tile.transform.localPosition = localPosition;
	}
	
	private Bounds CreateCornerTile (Vector3 position, Transform outlineParent, float yRotation, string name, int objectIndex)
	{
		GameObject tile;
		if (frameObjects [objectIndex] == null) {
			tile = Instantiate (frameCorner)as GameObject;
			frameRenderers.AddRange (tile.GetComponentsInChildren<Renderer> ());
			frameObjects [objectIndex] = tile;
			tile.name = name;
			tile.transform.parent = outlineParent;
		} else {
			tile = frameObjects [objectIndex];
		}
		
		// Measured before the tile is moved or rotated in this call.
		Bounds cornerBounds = Util.CalculateObjectBounds (tile);
		
		tile.transform.localPosition = position;
		Vector3 localPosition = tile.transform.localPosition;
		// Height is zeroed, discarding the y that the corner offset carries from Size and the
		// corner extents.
		localPosition.y = 0;
		tile.transform.localPosition = localPosition;
		Vector3 euler = frameCorner.transform.rotation.eulerAngles;
		euler.y += yRotation;
		tile.transform.localRotation = Quaternion.Euler (euler);
		return cornerBounds;
	}
}
