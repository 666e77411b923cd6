/*
 * Drives a buoy-style waypoint marker. On Awake it resets its scale, records its unscaled bounds,
 * attaches an outline frame instance when a frame prefab is set, and gives the listed renderers
 * their own material copies. Size is then expressed relative to the recorded bounds. Visibility
 * fades the materials by scaling the alpha of the colors recorded at setup, while Color here only
 * stores a value.
 */
using System.Collections.Generic;
using System.Linq;
using ParkingGame;
using UnityEngine;

public class ParticleWaypointVisualBuoy : WaypointVisual
{
	public Renderer[] renderers;

	public FrameVisualSquare frame;

	private float visibility = 1f;

	private Color color;

	private Bounds startingBounds;

	public Color defaultColor;

	public bool allowColorChanges;

	private Dictionary<Material, Color> defaultColors;

	protected string materialColorPorperty = "_TintColor";

	private GameObject CreateOutline(Bounds bounds)
	{
		if (frame != null)
		{
			FrameVisualSquare frameVisualSquare = Object.Instantiate(frame);
			// The local position is overwritten by the world position and rotation below.
			// Reparenting last keeps that world pose on the buoy. Size is only stored on the
			// frame, because its setter builds no tiles.
			frameVisualSquare.transform.localRotation = Quaternion.identity;
			frameVisualSquare.Size = bounds.size;
			frameVisualSquare.name = "OutlineFrame";
			frameVisualSquare.transform.localPosition = Vector3.zero;
			frameVisualSquare.transform.position = base.transform.position;
			frameVisualSquare.transform.rotation = base.transform.rotation;
			frameVisualSquare.transform.parent = base.transform;
			return frameVisualSquare.gameObject;
		}
		return null;
	}

	protected virtual void Awake()
	{
		base.transform.localScale = Vector3.one;
		// Measured after the scale is reset to one and before the outline is attached, so the
		// frame is not part of the recorded bounds.
		startingBounds = Util.CalculateObjectBounds(base.gameObject);
		CreateOutline(startingBounds);
		InitMaterials();
	}

	protected void InitMaterials()
	{
		// Maps each original shared material to one copy from renderer.material. Later renderers
		// with the same original receive that copy, so they share it. defaultColors is keyed by
		// the copies.
		Dictionary<Material, Material> dictionary = new Dictionary<Material, Material>();
		defaultColors = new Dictionary<Material, Color>();
		for (int i = 0; i < renderers.Length; i++)
		{
			Renderer renderer = renderers[i];
			Material value;
			if (dictionary.TryGetValue(renderer.sharedMaterial, out value))
			{
				renderer.sharedMaterial = value;
				continue;
			}
			value = (dictionary[renderer.sharedMaterial] = renderer.material);
			defaultColors[value] = value.GetColor(materialColorPorperty);
		}
		// defaultColor is taken from the first recorded entry only when it was left at its default
		// value; otherwise color stays unset.
		if (defaultColor == default(Color) && defaultColors.Count > 0)
		{
			defaultColor = defaultColors.Values.First();
			color = defaultColor;
		}
	}

	public override Vector3 Size
	{
		get
		{
			return Vector3.Scale(startingBounds.size, base.transform.localScale);
		}
		set
		{
			// Y is used directly as the scale, while x and z are relative to the starting bounds.
			// Starting size (2, _, 4) with value (4, 1, 2) gives scale (2, 1, 0.5).
			base.transform.localScale = new Vector3(value.x / startingBounds.size.x, value.y / 1f, value.z / startingBounds.size.z);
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
			// The position is lifted 0.05 up, so reading Position back returns the set value plus
			// that offset.
			base.transform.position = value + Vector3.up * 0.05f;
		}
	}

	public override float Visibility
	{
		get
		{
			return visibility;
		}
		set
		{
			visibility = Mathf.Clamp01(value);
			SetParticleVisibility(visibility);
		}
	}

	public override Color Color
	{
		get
		{
			return color;
		}
		set
		{
			color = value;
		}
	}

	public override Color DefaultColor
	{
		get
		{
			return defaultColor;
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
			base.gameObject.SetActive(value);
		}
	}

	private void SetParticleVisibility(float visibility)
	{
		for (int i = 0; i < renderers.Length; i++)
		{
			// Needs InitMaterials to have run, since sharedMaterial is then the copy used as the
			// key. An alpha of 0.8 at visibility 0.5 becomes 0.4, and the RGB returns to the
			// recorded default.
			Color color = defaultColors[renderers[i].sharedMaterial];
			color.a *= visibility;
			renderers[i].sharedMaterial.SetColor(materialColorPorperty, color);
		}
	}
}
