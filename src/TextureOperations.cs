/*
 * Builds banner quad meshes and edits UV arrays. CreateMeshOfType makes a four-vertex SmallBanner
 * quad whose UVs equal its vertex x and y. CreateMeshFilterOfType wraps that mesh in a MeshFilter
 * on a new GameObject. TilingToAtlasElementOfType gives the matching tiling vector, while
 * MoveUvByOffset and ScaleUv change arrays in place.
 */
using UnityEngine;
using System.Security.Cryptography;

public class TextureOperations : MonoBehaviour {

	public enum GraphicsComponent
	{
		SmallBanner = 0,
	};


	public static TextureOperations instance;

	public Transform actPrefab;
	public int elementsInLine;

	// Use this for initialization
	void Start () {
		// Only the first TextureOperations to run Start becomes the shared instance; later ones
		// leave it unchanged.
		if (instance == null)
		{
			instance 		= this;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void Initialize (int elementsCount)
	{
	}

	public static Vector2[] MoveUvByOffset (Vector2[] actUv, Vector2 uvOffset)
	{
		for (int i = 0; i < actUv.Length; i++)
		{
			// Changes the passed array in place and returns the same reference. For example, (0,
			// 1) with offset (0.5, 0) becomes (0.5, 1).
			actUv[i] 	= actUv[i] + uvOffset;
		}
		return actUv;
	}

	public Vector2[] ScaleUv (Vector2[] actUv, float scale)
	{
		for (int i = 0; i < actUv.Length; i++)
		{
			// Scales about the origin and also works in place. For example, (1, 0.375) times 2
			// becomes (2, 0.75).
			actUv[i] 	= actUv[i] * scale; 
		}
		return actUv;
	}

	public static Vector2 TilingToAtlasElementOfType (GraphicsComponent type)
	{
		Vector2 v2;

		v2 = new Vector2();

		switch (type)
		{
			case (GraphicsComponent.SmallBanner):
				// Settings after uv shrinking
				v2 		= new Vector2 (1, 0.325f);
				Debug.Log("TILING VECTOR: " + v2.ToString());
				break;

			// Any other type returns the zero vector.
			default:
				break;
					
		}


		return v2;
	}

	public MeshFilter CreateMeshFilterOfType (GraphicsComponent type)
	{
		// The new GameObject sits at the origin with a default name, and the caller is responsible
		// for destroying it.
		MeshFilter meshFilter 	= new GameObject().AddComponent<MeshFilter>();
		Mesh mesh 				= CreateMeshOfType (type);

		meshFilter.mesh 		= mesh;

		return meshFilter;
	}

	/*
		This function creates a mesh given the type 
	*/
	public static Mesh CreateMeshOfType (GraphicsComponent type)
	{
		Mesh mesh 					= new Mesh();

		// A type without a case returns an empty Mesh with no vertices.
		switch (type)
		{
			case (GraphicsComponent.SmallBanner):
			{
				Vector3[] 	vertices 	= new Vector3[4];
				Vector2[] 	uvs 		= new Vector2[4];

				vertices[0] 			= new Vector3(0.0f, 1, 0.0f);
				vertices[1]				= new Vector3(1, 1, 0.0f);
				// The quad spans x from 0 to 1 and y from 0.375 to 1, a strip 1 wide and 0.625
				// tall at the top of the unit square.
				vertices[2]				= new Vector3(1, 0.375f, 0.0f);
				vertices[3] 			= new Vector3(0.0f, 0.375f, 0.0f);

				// Must be lengt from 0 to 1
				for (int i = 0; i < uvs.Length; i++)
				{
					// The UVs copy the vertex positions, so the strip samples the same top region
					// of the texture.
					uvs[i] 				= new Vector2 (vertices[i].x, vertices[i].y);
				}

				mesh.vertices 		= vertices;
				mesh.uv 			= uvs;
				mesh.uv2 			= uvs;
				// Two triangles, 0-1-2 and 2-3-0, share the 0-2 diagonal. Vertices are assigned
				// first because Unity rejects triangle indices beyond the current vertex count.
				mesh.triangles 		= new int[] {0,1,2,2,3,0 };
				break;
			}
					
		}

		return mesh;
	}

	public void DebugMeshVerticles (Mesh debugMesh)
	{
		Debug.Log ("Mesh: " + debugMesh.name + " verticles:");
		for (int i = 0; i < debugMesh.vertices.Length; i++)
		{
			Debug.Log (debugMesh.vertices[i].ToString());
		}
		Debug.Log (" --- --- --- ");
	}

	public void DebugMeshTriangles (Mesh debugMesh)
	{
		Debug.Log ("Mesh: " + debugMesh.name + " triangles:");
		for (int i = 0; i < debugMesh.triangles.Length; i++)
		{
			Debug.Log (debugMesh.triangles[i].ToString());
		}
		Debug.Log (" --- --- --- ");
	}

	public void DebugMeshUv (Mesh debugMesh)
	{
		Debug.Log ("UVUVUVUVUVUUVUV");
		Debug.Log ("uv:");
		foreach (Vector2 v2 in debugMesh.uv)
		{
			Debug.Log(v2.ToString());
		}

		Debug.Log ("uv1:");
		foreach (Vector2 v2 in debugMesh.uv2)
		{
			Debug.Log(v2.ToString());
		}

		Debug.Log ("uv2:");
		foreach (Vector2 v2 in debugMesh.uv2)
		{
			Debug.Log(v2.ToString());
		}
	}
}
