/*
 * Drives a column-style waypoint marker whose renderers each get a per-material copy at Awake,
 * with each copy's starting tint color remembered. Size scales the object relative to bounds
 * measured at unit scale. Visibility fades alpha from the remembered colors, and Color retints the
 * copies when allowColorChanges is set.
 */
using System.Collections.Generic;
using System.Linq;
using ParkingGame;
using UnityEngine;

public class ParticleWaypointVisualColumn : WaypointVisual
{
	public Renderer[] renderers;

	private float visibility = 1f;

	private Color color;

	private Bounds startingBounds;

	public Color defaultColor;

	public string materialColorPorperty = "_TintColor";

	public bool allowColorChanges;

	private Dictionary<Material, Color> defaultColors;

	protected virtual void Awake()
	{
		base.transform.localScale = Vector3.one;
		// These bounds, recorded at unit scale, are the reference for every axis of Size; a zero
		// extent would make the setter divide by zero.
		startingBounds = Util.CalculateObjectBoundsSR(base.gameObject);
		InitMaterials();
	}

	protected void InitMaterials()
	{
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
			// renderer.material yields a copy for this renderer, and later renderers with the same
			// original are pointed at it, so each original is copied once.
			value = (dictionary[renderer.sharedMaterial] = renderer.material);
			defaultColors[value] = value.GetColor(materialColorPorperty);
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
			// Reports 0.895 of the scaled bounds, so a set value does not read back unchanged:
			// setting (2, 2, 2) returns (1.79, 1.79, 1.79).
			return 0.895f * Vector3.Scale(startingBounds.size, base.transform.localScale);
		}
		set
		{
			base.transform.localScale = new Vector3(value.x / startingBounds.size.x, value.y / startingBounds.size.y, value.z / startingBounds.size.z);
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
			SetParticleColor(color);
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
			// The RGB is reset to the recorded defaults, so setting Visibility after Color
			// discards a custom tint.
			Color color = defaultColors[renderers[i].sharedMaterial];
			color.a *= visibility;
			renderers[i].sharedMaterial.SetColor(materialColorPorperty, color);
		}
	}

	private void SetParticleColor(Color col)
	{
		// When allowColorChanges is off, the new value is only kept in color.
		if (!allowColorChanges)
		{
			return;
		}
		for (int i = 0; i < renderers.Length; i++)
		{
			Color color = col;
			// The alpha comes from the recorded default times the current visibility, so a retint
			// keeps the fade: a default of 0.8 at visibility 0.5 gives 0.4.
			color.a = defaultColors[renderers[i].sharedMaterial].a * visibility;
			renderers[i].sharedMaterial.SetColor(materialColorPorperty, color);
		}
	}
}
