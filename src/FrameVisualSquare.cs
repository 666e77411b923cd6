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
		// Set before base.Awake so the base class reads "_Color" rather than its own default
		// property name when it caches material colors.
		materialColorPorperty = "_Color";
		base.Awake();
	}

	public void SetupFrame(GameObject buoy)
	{
		// A default Bounds means the corner is not yet measured. It is measured once on a
		// throwaway instance, which is destroyed right after.
		if (cornerBounds == default(Bounds))
		{
			GameObject gameObject = Object.Instantiate(frameCorner);
			cornerBounds = Util.CalculateObjectBounds(gameObject);
			Object.Destroy(gameObject);
		}
		// True only on the first call, before any side exists. Later calls reuse the four sides
		// and only rescale and move them.
		bool flag = frameObjects[0] == null;
		Vector3 vector = Size / 2f - cornerBounds.extents;
		vector.x = 0f - vector.x;
		vector.z = 0f - vector.z;
		vector.x = 0f - vector.x;
		// Sides are shortened by two corner widths to leave room at each end. For example, Size.x
		// 4 with a corner 0.5 wide gives a front side of 3. Front and back turn 90 degrees, so
		// their z scale runs along x.
		CreateOutlineTile(Vector3.forward * Size.z / 2f, 0f, Size.x - cornerBounds.size.x * 2f, 90f, base.transform, "Front", 0);
		CreateOutlineTile(Vector3.left * Size.x / 2f, 0f, Size.z - cornerBounds.size.z * 2f, 0f, base.transform, "Left", 1);
		CreateOutlineTile(Vector3.right * Size.x / 2f, 0f, Size.z - cornerBounds.size.z * 2f, 0f, base.transform, "Right", 2);
		CreateOutlineTile(Vector3.back * Size.z / 2f, 0f, Size.x - cornerBounds.size.x * 2f, 90f, base.transform, "Back", 3);
		// The renderer list and materials are set up only on the first call, so repeated setups do
		// not register the same renderers twice.
		if (flag)
		{
			renderers = frameRenderers.ToArray();
			InitMaterials();
		}
	}

	/// <summary>
	/// Scales a side so its measured bounds match the requested length. A zero size leaves that
	/// axis's scale unchanged. The new scale is the target divided by the current bounds, so a
	/// target of 3 over a measured 1.5 gives 2.
	/// </summary>
	private void CreateOutlineTile(Vector3 position, float xSize, float zSize, float yRotation, Transform outlineParent, string name, int objectIndex)
	{
		GameObject gameObject;
		if (frameObjects[objectIndex] == null)
		{
			gameObject = Object.Instantiate(frameSide);
			frameRenderers.AddRange(gameObject.GetComponentsInChildren<Renderer>());
			frameObjects[objectIndex] = gameObject;
			gameObject.name = name;
			gameObject.transform.parent = outlineParent;
		}
		else
		{
			gameObject = frameObjects[objectIndex];
			gameObject.transform.parent = null;
			gameObject.transform.rotation = frameSide.transform.rotation;
			gameObject.transform.localScale = frameSide.transform.localScale;
			gameObject.transform.parent = outlineParent;
		}
		Vector3 localScale = gameObject.transform.localScale;
		Bounds a = Util.CalculateObjectBounds(gameObject);
		if (xSize != 0f)
		{
			localScale.x = xSize / a.size.x;
		}
		if (zSize != 0f)
		{
			localScale.z = zSize / a.size.z;
		}
		gameObject.transform.localPosition = position;
		Vector3 euler = gameObject.transform.rotation.eulerAngles;
		euler.y += yRotation;
		gameObject.transform.localRotation = Quaternion.Euler(euler);
		gameObject.transform.localScale = localScale;
		Vector3 localPosition = gameObject.transform.localPosition;
		// Height is forced to zero so every tile lies flat at the parent's origin.
		localPosition.y = 0f;
		gameObject.transform.localPosition = localPosition;
	}

	private Bounds CreateCornerTile(Vector3 position, Transform outlineParent, float yRotation, string name, int objectIndex)
	{
		GameObject gameObject;
		if (frameObjects[objectIndex] == null)
		{
			gameObject = Object.Instantiate(frameCorner);
			frameRenderers.AddRange(gameObject.GetComponentsInChildren<Renderer>());
			frameObjects[objectIndex] = gameObject;
			gameObject.name = name;
			gameObject.transform.parent = outlineParent;
		}
		else
		{
			gameObject = frameObjects[objectIndex];
		}
		Bounds result = Util.CalculateObjectBounds(gameObject);
		gameObject.transform.localPosition = position;
		Vector3 localPosition = gameObject.transform.localPosition;
		localPosition.y = 0f;
		gameObject.transform.localPosition = localPosition;
		Vector3 euler = gameObject.transform.rotation.eulerAngles;
		euler.y += yRotation;
		gameObject.transform.localRotation = Quaternion.Euler(euler);
		return result;
	}
}
