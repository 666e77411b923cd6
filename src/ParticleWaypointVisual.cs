using System.Collections.Generic;
using System.Linq;
using ParkingGame;
using UnityEngine;

/// <summary>
/// Waypoint marker drawn by its renderers' materials: the size scales the object against its unscaled
/// bounds, and the visibility fades the tint color of each material. Subclasses may fill renderers
/// later and call InitMaterials themselves (FrameVisual).
/// </summary>
public class ParticleWaypointVisual : WaypointVisual
{
	public Renderer[] renderers;

	public Color defaultColor;

	private float visibility = 1f;

	private Color color;

	private Bounds startingBounds;

	private Dictionary<Material, Color> defaultColors = new Dictionary<Material, Color>();

	protected string materialColorPorperty = "_TintColor";

	protected virtual void Awake()
	{
		// Measured at scale one, so Size can divide by the unscaled bounds.
		transform.localScale = Vector3.one;
		startingBounds = Util.CalculateObjectBounds(gameObject);
		if (renderers == null)
		{
			renderers = GetComponentsInChildren<Renderer>();
		}
		InitMaterials();
	}

	/// <summary>
	/// Gives each distinct shared material one instance, shared again by all its renderers, and keeps
	/// its default tint for the visibility fade.
	/// </summary>
	protected void InitMaterials()
	{
		Dictionary<Material, Material> instances = new Dictionary<Material, Material>();
		defaultColors = new Dictionary<Material, Color>();
		for (int i = 0; i < renderers.Length; i++)
		{
			Material mat;
			if (instances.TryGetValue(renderers[i].sharedMaterial, out mat))
			{
				renderers[i].sharedMaterial = mat;
				continue;
			}
			mat = instances[renderers[i].sharedMaterial] = renderers[i].material;
			defaultColors[mat] = mat.GetColor(materialColorPorperty);
		}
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
			return Vector3.Scale(startingBounds.size, transform.localScale);
		}
		set
		{
			transform.localScale = new Vector3(value.x / startingBounds.size.x, value.y / startingBounds.size.y, value.z / startingBounds.size.z);
		}
	}

	public override Vector3 Position
	{
		get
		{
			return transform.position;
		}
		set
		{
			transform.position = value;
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
			foreach (KeyValuePair<Material, Color> pair in defaultColors)
			{
				Color faded = pair.Value;
				faded.a *= visibility;
				pair.Key.SetColor(materialColorPorperty, faded);
			}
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
			return gameObject.activeInHierarchy;
		}
		set
		{
			gameObject.SetActive(value);
		}
	}
}
