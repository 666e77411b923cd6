// Stand-in for the Unity engine: CanvasRenderer (holds the mesh and material a UI element would draw) and UIVertex.
namespace UnityEngine
{
	/// <summary>Keeps what it is given; nothing is drawn.</summary>
	public class CanvasRenderer : Component
	{
		Mesh mesh;
		Material material;
		Texture texture;

		public void SetMesh(Mesh mesh) { this.mesh = mesh; }
		public void SetMaterial(Material material, Texture texture) { this.material = material; this.texture = texture; }
		/// <summary>Drops the mesh and material, as for an element that draws nothing.</summary>
		public void Clear() { mesh = null; material = null; texture = null; }
	}

	public struct UIVertex
	{
		public Vector3 position;
		public Color32 color;
		public Vector2 uv0;
	}
}
