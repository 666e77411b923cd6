// Stand-in for the Unity engine: Mesh (vertex data with computed bounds and normals) and MeshFilter.
using System;

namespace UnityEngine
{
	/// <summary>
	/// Array properties hand out copies, as Unity does. Setting vertices recomputes the bounds.
	/// Per-vertex arrays (uv, uv2, colors, normals) must match the vertex count or be empty;
	/// triangles must index existing vertices; a rejected array is logged and not kept.
	/// </summary>
	public sealed class Mesh : Object
	{
		Vector3[] vertexData = new Vector3[0];
		Vector3[] normalData = new Vector3[0];
		Vector2[] uvData = new Vector2[0];
		Vector2[] uv2Data = new Vector2[0];
		Color[] colorData = new Color[0];
		int[] triangleData = new int[0];
		Bounds meshBounds;
		/// <summary>The filter this mesh is the private copy of (kept on the mesh, so a cloned filter sees it is not its own).</summary>
		internal MeshFilter instanceOwner;

		public Mesh() { name = ""; }

		public Vector3[] vertices
		{
			get { return (Vector3[])vertexData.Clone(); }
			set
			{
				vertexData = value == null ? new Vector3[0] : (Vector3[])value.Clone();
				RecalculateBounds();
			}
		}

		public Vector3[] normals
		{
			get { return (Vector3[])normalData.Clone(); }
			set { if (PerVertex(value, "normals")) normalData = value == null ? new Vector3[0] : (Vector3[])value.Clone(); }
		}

		public Vector2[] uv
		{
			get { return (Vector2[])uvData.Clone(); }
			set { if (PerVertex(value, "uv")) uvData = value == null ? new Vector2[0] : (Vector2[])value.Clone(); }
		}

		public Vector2[] uv2
		{
			get { return (Vector2[])uv2Data.Clone(); }
			set { if (PerVertex(value, "uv2")) uv2Data = value == null ? new Vector2[0] : (Vector2[])value.Clone(); }
		}

		public Color[] colors
		{
			get { return (Color[])colorData.Clone(); }
			set { if (PerVertex(value, "colors")) colorData = value == null ? new Color[0] : (Color[])value.Clone(); }
		}

		public int[] triangles
		{
			get { return (int[])triangleData.Clone(); }
			set
			{
				int[] t = value ?? new int[0];
				if (t.Length % 3 != 0)
				{
					Debug.LogError("Failed setting triangles. The number of supplied triangle indices must be a multiple of 3.");
					return;
				}
				foreach (int index in t)
					if (index < 0 || index >= vertexData.Length)
					{
						Debug.LogError("Failed setting triangles. Some indices are referencing out of bounds vertices.");
						return;
					}
				triangleData = (int[])t.Clone();
			}
		}

		/// <summary>Axis-aligned box around the vertices, in the mesh's own space.</summary>
		public Bounds bounds
		{
			get { return meshBounds; }
			set { meshBounds = value; }
		}

		public void Clear()
		{
			vertexData = new Vector3[0];
			normalData = new Vector3[0];
			uvData = new Vector2[0];
			uv2Data = new Vector2[0];
			colorData = new Color[0];
			triangleData = new int[0];
			meshBounds = new Bounds();
		}

		public void RecalculateBounds()
		{
			if (vertexData.Length == 0) { meshBounds = new Bounds(); return; }
			Vector3 min = vertexData[0], max = vertexData[0];
			for (int i = 1; i < vertexData.Length; i++)
			{
				min = Vector3.Min(min, vertexData[i]);
				max = Vector3.Max(max, vertexData[i]);
			}
			meshBounds = new Bounds((min + max) * 0.5f, max - min);
		}

		/// <summary>Each vertex normal is the normalized sum of the face normals of the triangles using it.</summary>
		public void RecalculateNormals()
		{
			Vector3[] sums = new Vector3[vertexData.Length];
			for (int i = 0; i + 2 < triangleData.Length; i += 3)
			{
				int a = triangleData[i], b = triangleData[i + 1], c = triangleData[i + 2];
				Vector3 face = Vector3.Cross(vertexData[b] - vertexData[a], vertexData[c] - vertexData[a]).normalized;
				sums[a] += face; sums[b] += face; sums[c] += face;
			}
			for (int i = 0; i < sums.Length; i++) sums[i] = sums[i].normalized;
			normalData = sums;
		}

		bool PerVertex(Array value, string what)
		{
			if (value == null || value.Length == 0 || value.Length == vertexData.Length) return true;
			Debug.LogError("Mesh." + what + " is out of bounds. The supplied array needs to be the same size as the Mesh.vertices array.");
			return false;
		}
	}

	/// <summary>
	/// sharedMesh is the mesh as assigned; mesh gives this filter its own copy of a mesh it does not
	/// own on first use (named "... Instance") and keeps using that copy. A mesh assigned through
	/// mesh, and not yet owned by another filter, becomes this filter's own.
	/// </summary>
	public sealed class MeshFilter : Component
	{
		Mesh assigned;

		public MeshFilter() { }

		public Mesh sharedMesh
		{
			get { return assigned; }
			set { assigned = value; }
		}

		public Mesh mesh
		{
			get
			{
				if (assigned == null) assigned = new Mesh { instanceOwner = this };
				else if (!ReferenceEquals(assigned.instanceOwner, this))
				{
					Mesh copy = Object.Instantiate(assigned);
					copy.name = assigned.name + " Instance";
					copy.instanceOwner = this;
					assigned = copy;
				}
				return assigned;
			}
			set
			{
				assigned = value;
				if (value != null && value.instanceOwner == null) value.instanceOwner = this;
			}
		}
	}
}
