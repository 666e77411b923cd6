/*
 * Exposes the shared mesh's vertex colors in cols and writes them back every frame, in edit mode
 * too. Because the shared mesh is edited, every object using it changes.
 */
using UnityEngine;
[RequireComponent(typeof(MeshFilter))]
[ExecuteInEditMode]
public class ShowMeshColors : MonoBehaviour {

    public Color[] cols;
    Mesh mesh;

    void Start()
    {
        mesh = GetComponent<MeshFilter>().sharedMesh;
        cols = mesh.colors;
    }
	void Update () {
        mesh.colors = cols;
	}
}
