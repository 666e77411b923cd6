// Stand-in for the Unity engine: Renderer, MeshRenderer and SkinnedMeshRenderer (materials, world bounds, lightmap data).
namespace UnityEngine
{
	/// <summary>
	/// Draws nothing. sharedMaterial(s) are the materials as assigned; material(s) first replace
	/// each with a private copy for this renderer ("... (Instance)"), as Unity does.
	/// </summary>
	public class Renderer : Component
	{
		Material[] assignedMaterials = new Material[0];

		public Renderer() { }

		public bool enabled { get; set; } = true;
		public int lightmapIndex { get; set; } = -1;
		public Vector4 lightmapScaleOffset { get; set; } = new Vector4(1f, 1f, 0f, 0f);

		public Material sharedMaterial
		{
			get { return assignedMaterials.Length > 0 ? assignedMaterials[0] : null; }
			set
			{
				if (assignedMaterials.Length == 0) assignedMaterials = new Material[] { value };
				else { Material[] copy = (Material[])assignedMaterials.Clone(); copy[0] = value; assignedMaterials = copy; }
			}
		}

		public Material[] sharedMaterials
		{
			get { return (Material[])assignedMaterials.Clone(); }
			set { assignedMaterials = value == null ? new Material[0] : (Material[])value.Clone(); }
		}

		public Material material
		{
			get
			{
				if (assignedMaterials.Length == 0) return null;
				Material own = OwnCopy(assignedMaterials[0]);
				if (!ReferenceEquals(own, assignedMaterials[0])) sharedMaterial = own;
				return own;
			}
			set { sharedMaterial = value; }
		}

		public Material[] materials
		{
			get
			{
				Material[] own = new Material[assignedMaterials.Length];
				for (int i = 0; i < own.Length; i++) own[i] = OwnCopy(assignedMaterials[i]);
				assignedMaterials = (Material[])own.Clone();
				return own;
			}
			set { sharedMaterials = value; }
		}

		Material OwnCopy(Material m)
		{
			if (m == null || ReferenceEquals(m.instanceOwner, this)) return m;
			Material copy = new Material(m);
			copy.name = m.name + " (Instance)";
			copy.instanceOwner = this;
			return copy;
		}

		/// <summary>World-space box around what the renderer shows; a point at its position when it has no mesh.</summary>
		public Bounds bounds
		{
			get
			{
				Transform t = transform;
				Mesh m = BoundsMesh();
				if (t == null) return m != null ? m.bounds : new Bounds();
				if (m == null) return new Bounds(t.position, Vector3.zero);
				Bounds local = m.bounds;
				Vector3 c = local.center, e = local.extents;
				Bounds world = new Bounds(t.TransformPoint(c - e), Vector3.zero);
				for (int i = 1; i < 8; i++)
				{
					Vector3 corner = new Vector3(
						(i & 1) != 0 ? c.x + e.x : c.x - e.x,
						(i & 2) != 0 ? c.y + e.y : c.y - e.y,
						(i & 4) != 0 ? c.z + e.z : c.z - e.z);
					world.Encapsulate(t.TransformPoint(corner));
				}
				return world;
			}
		}

		internal virtual Mesh BoundsMesh() { return null; }
	}

	/// <summary>Its bounds come from the MeshFilter's mesh on the same object.</summary>
	public class MeshRenderer : Renderer
	{
		public MeshRenderer() { }

		internal override Mesh BoundsMesh()
		{
			MeshFilter filter = gameObject != null ? gameObject.GetComponent<MeshFilter>() : null;
			return filter != null ? filter.sharedMesh : null;
		}
	}

	/// <summary>Its bounds come from its own sharedMesh (unskinned).</summary>
	public class SkinnedMeshRenderer : Renderer
	{
		public SkinnedMeshRenderer() { }

		public Mesh sharedMesh { get; set; }

		internal override Mesh BoundsMesh() { return sharedMesh; }
	}
}
