/*
 * Copies the renderer's world-space bounds into a public field every frame, in edit mode too.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof(MeshRenderer))]
public class ExposeRendererBounds : MonoBehaviour {

    public Bounds bounds;	
	void Start () 
    {		
	}
	
	void Update () 
    {
        bounds = GetComponent<Renderer>().bounds;
	}
}
