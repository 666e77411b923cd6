/*
 * Drives a letter-style waypoint marker using the "_Color" material property. Awake resets the
 * scale, records the bounds and gives the renderers per-material copies whose starting colors are
 * remembered. Size maps a requested size onto a local scale, Visibility fades alpha from the
 * remembered colors, and Color retints the copies when allowColorChanges is set.
 */
using System.Collections.Generic;
using System.Linq;
using ParkingGame;
using UnityEngine;

public class ParticleWaypointVisualLetter : WaypointVisual
{
	public Renderer[] renderers;

	private float visibility = 1f;

	private Color color;

	private Bounds startingBounds;

	public Color defaultColor;

	protected string materialColorPorperty = "_Color";

	public bool allowColorChanges;

	private Dictionary<Material, Color> defaultColors;

	protected virtual void Awake()
	{
		base.transform.localScale = Vector3.one;
		startingBounds = Util.CalculateObjectBounds(base.gameObject);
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
			// Each original shared material is copied once, and the copy is shared by every
			// renderer that used that original.
			value = (dictionary[renderer.sharedMaterial] = renderer.material);
			defaultColors[value] = value.GetColor(materialColorPorperty);
		}
		// Takes the first recorded color only when defaultColor was left at its default value.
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
			// X gets a third and y a fifth of the ratio to the starting bounds, and the getter
			// does not undo this. With starting size (1, 1, 1), setting (3, 5, 2) gives scale (1,
			// 1, 2), which is also what the getter returns.
			base.transform.localScale = new Vector3(1f / 3f * value.x / startingBounds.size.x, 1f / 5f * value.y / startingBounds.size.y, value.z / startingBounds.size.z);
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
			// Throws if called before InitMaterials, because defaultColors is still null. The RGB
			// returns to the recorded defaults, dropping any tint.
			Color color = defaultColors[renderers[i].sharedMaterial];
			color.a *= visibility;
			renderers[i].sharedMaterial.SetColor(materialColorPorperty, color);
		}
	}

	private void SetParticleColor(Color col)
	{
		if (!allowColorChanges)
		{
			return;
		}
		for (int i = 0; i < renderers.Length; i++)
		{
			Color color = col;
			// The visibility fade is kept on the new tint by scaling the recorded alpha.
			color.a = defaultColors[renderers[i].sharedMaterial].a * visibility;
			renderers[i].sharedMaterial.SetColor(materialColorPorperty, color);
		}
	}
}
