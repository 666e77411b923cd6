/*
 * Builds a rectangular outline from four stretched side tiles placed around this object's own
 * transform. The tiles are sized from the stored Size value, not from measured geometry.
 * SetupFrame measures a corner prefab once to learn how much of each edge the corners take up. It
 * then places, rotates and stretches one side tile per edge through CreateOutlineTile, reusing any
 * tiles made on earlier calls. Only the first call hands the new tiles' renderers to the inherited
 * renderers array and runs the inherited material setup.
 */
using System.Collections.Generic;
using ParkingGame;
using UnityEngine;

public class FrameVisualSquare : ParticleWaypointVisual
{
	private Bounds cornerBounds;

	private GameObject[] frameObjects = new GameObject[8];

	private List<Renderer> frameRenderers = new List<Renderer>();

	private Material mat;

	private Vector3 size;

	public GameObject frameSide;

	public GameObject frameCorner;

	public override Vector3 Size
	{
		get
		{
			return size;
		}
		set
		{
			size = value;
		}
	}

	public override Vector3 Position
	{
		get
		{
			return base.transform.position;
		}
		set
		{
			base.transform.position = value;
		}
	}

	public override bool Enabled
	{
		get
		{
			return base.gameObject.activeInHierarchy;
		}
		set
		{
			if (base.gameObject.activeInHierarchy != value)
			{
				base.gameObject.SetActive(value);
			}
		}
	}

	protected override void Awake()
	{
		// Set before base.Awake() so that the base Awake already reads "_Color".
		materialColorPorperty = "_Color";
		base.Awake();
	}

	public void SetupFrame(GameObject buoy)
	{
		// The corner size comes from a throwaway corner instance that is measured and then
		// destroyed. Later calls skip this while cornerBounds is non-default.
		if (cornerBounds == default(Bounds))
		{
			GameObject corner = Object.Instantiate(frameCorner);
			cornerBounds = Util.CalculateObjectBounds(corner);
			Object.Destroy(corner);
		}
		// Read before any tile is made, because the first CreateOutlineTile call fills slot 0.
		bool firstSetup = frameObjects[0] == null;
		// Each edge is shortened by two corner extents, so Size.x 4 with a 0.5-wide corner gives
		// front and back lengths of 3. The x argument is 0, so only the z scale changes.
		CreateOutlineTile(Vector3.forward * Size.z / 2f, 0f, Size.x - cornerBounds.size.x * 2f, 90f, base.transform, "Front", 0);
		CreateOutlineTile(Vector3.left * Size.x / 2f, 0f, Size.z - cornerBounds.size.z * 2f, 0f, base.transform, "Left", 1);
		CreateOutlineTile(Vector3.right * Size.x / 2f, 0f, Size.z - cornerBounds.size.z * 2f, 0f, base.transform, "Right", 2);
		CreateOutlineTile(Vector3.back * Size.z / 2f, 0f, Size.x - cornerBounds.size.x * 2f, 90f, base.transform, "Back", 3);
		// Later calls reuse the same tiles and add no renderers, so capturing them once is enough.
		if (firstSetup)
		{
			renderers = frameRenderers.ToArray();
			InitMaterials();
		}
	}

	private void CreateOutlineTile(Vector3 position, float xSize, float zSize, float yRotation, Transform outlineParent, string name, int objectIndex)
	{
		GameObject tile;
		if (frameObjects[objectIndex] == null)
		{
			tile = Object.Instantiate(frameSide);
			frameRenderers.AddRange(tile.GetComponentsInChildren<Renderer>());
			frameObjects[objectIndex] = tile;
			tile.name = name;
			tile.transform.parent = outlineParent;
		}
		else
		{
			// A reused tile is detached and reset to the prefab's rotation and scale before
			// reparenting, so repeated calls do not pile up the extra yaw or stretch.
			tile = frameObjects[objectIndex];
			tile.transform.parent = null;
			tile.transform.rotation = frameSide.transform.rotation;
			tile.transform.localScale = frameSide.transform.localScale;
			tile.transform.parent = outlineParent;
		}
		Vector3 localScale = tile.transform.localScale;
		Bounds tileBounds = Util.CalculateObjectBounds(tile);
		if (xSize != 0f)
		{
			localScale.x = xSize / tileBounds.size.x;
		}
		if (zSize != 0f)
		{
			// Computed as the target length divided by the just-measured length: bounds z of 2
			// with zSize 3 gives a local z scale of 1.5.
			localScale.z = zSize / tileBounds.size.z;
		}
		tile.transform.localPosition = position;
		// The yaw is added to the tile's current world rotation but written back as its local
		// rotation.
		Vector3 euler = tile.transform.rotation.eulerAngles;
		euler.y += yRotation;
		tile.transform.localRotation = Quaternion.Euler(euler);
		tile.transform.localScale = localScale;
		Vector3 localPosition = tile.transform.localPosition;
		localPosition.y = 0f;
		tile.transform.localPosition = localPosition;
	}

	private Bounds CreateCornerTile(Vector3 position, Transform outlineParent, float yRotation, string name, int objectIndex)
	{
		GameObject tile;
		if (frameObjects[objectIndex] == null)
		{
			tile = Object.Instantiate(frameCorner);
			frameRenderers.AddRange(tile.GetComponentsInChildren<Renderer>());
			frameObjects[objectIndex] = tile;
			tile.name = name;
			tile.transform.parent = outlineParent;
		}
		else
		{
			tile = frameObjects[objectIndex];
		}
		// Measured before the tile is moved and rotated, so the returned bounds reflect its
		// previous pose.
		Bounds result = Util.CalculateObjectBounds(tile);
		tile.transform.localPosition = position;
		Vector3 localPosition = tile.transform.localPosition;
		localPosition.y = 0f;
		tile.transform.localPosition = localPosition;
		Vector3 euler = tile.transform.rotation.eulerAngles;
		euler.y += yRotation;
		tile.transform.localRotation = Quaternion.Euler(euler);
		return result;
	}
}
