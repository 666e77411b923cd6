/*
 * Drives a waypoint visual built from model renderers, fading their tint color to follow
 * visibility. Awake resets the scale, records the unscaled bounds that Size later scales against,
 * gives the renderers instance materials, and records each instance's starting tint. Visibility
 * recomputes every material's tint alpha from those recorded colors. The Color setter only stores
 * the value and changes no material.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using ParkingGame;

public class FBXWaypointVisual : WaypointVisual
{
	public Renderer[] renderers;
	public Color defaultColor;
	
	private Color color;
	private Dictionary<Material, Color> defaultColors;
	/// <summary>
	/// Bounds of the object at unit scale, measured in Awake and used as the reference for Size.
	/// </summary>
	private Bounds startingBounds;
	private float visibility = 1;
	private readonly string materialColorPorperty = "_TintColor";

	private void Awake()
	{
		transform.localScale = Vector3.one;
		startingBounds = Util.CalculateObjectBounds(gameObject);
		
		Dictionary<Material, Material> materials = new Dictionary<Material, Material>();
		defaultColors = new Dictionary<Material, Color>();
		
		for(int i = 0; i < renderers.Length; i++)
		{
			Material mat;
			// Renderers pointed at an existing instance here end up with a sharedMaterial that is
			// already a key in defaultColors.
			if(materials.TryGetValue(renderers[i].sharedMaterial, out mat))
			{
				renderers[i].sharedMaterial = mat;
			}
			else
			{
				// Reading material gives this renderer its own instance, so sharedMaterial now
				// returns it; its tint is stored under it so SetParticleVisibility can look it up
				// through sharedMaterial.
				mat = renderers[i].material;
				materials[renderers[i].sharedMaterial] = mat;
				defaultColors[mat] = mat.GetColor(materialColorPorperty);
			}
		}
		
		// An unset defaultColor (all components zero) falls back to the first recorded tint, and
		// only then is the current color initialized.
		if(defaultColor == default(Color) && defaultColors.Count > 0)
		{
			defaultColor = defaultColors.Values.First();
			color = defaultColor;
		}
	}
	#region TargetGraphic implementation

	public override Vector3 Size {			
		get {
			// Example: bounds 2x1x4 at localScale (2,1,0.5) report a size of (4,1,2).
			return Vector3.Scale(startingBounds.size, transform.localScale);

		}
		set {				
			// The inverse of the getter: the requested size (4,1,2) over bounds 2x1x4 gives
			// localScale (2,1,0.5).
			transform.localScale = new Vector3(value.x/ startingBounds.size.x, value.y/ startingBounds.size.y, value.z/ startingBounds.size.z);
		}
	}
	
	public override Vector3 Position {
		get {return transform.position;}
		// Lifted 0.05 above the given point, so the getter returns the raised position, not the
		// value set.
		set {transform.position = value + Vector3.up * 0.05f;}
	}
	
	public override float Visibility {
		get{return visibility;}
		set{
			visibility = Mathf.Clamp01(value);
			SetParticleVisibility(visibility);
		}
	}
	
	public override bool Enabled {
		get{
			return gameObject != null ? gameObject.activeInHierarchy : false;}
		set{
			if(gameObject != null)
				gameObject.SetActive(value);
		}
	}
	
	public override Color Color {
		get{return color;}
		set{
			color = value;
		}
	}
	
	public override Color DefaultColor {
		get {
			return defaultColor;
		}
	}
	
	#endregion
	
	#region ParticleSystem Methods
	
	private void SetParticleVisibility(float visibility)
	{
		for(int i = 0; i < renderers.Length; i++)
		{
			Color col = defaultColors[renderers[i].sharedMaterial];
			// Alpha is scaled from the recorded tint, not the current one, so repeated calls do
			// not compound; default alpha 0.8 at visibility 0.5 gives 0.4.
			col.a *= visibility;
			renderers[i].sharedMaterial.SetColor(materialColorPorperty, col);
		}
	}

	#endregion
}
