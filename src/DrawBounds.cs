/*
 * Draws a translucent box gizmo for the bounds, in the object's local space and scaled by
 * boundSizeMultiplier, outside play mode or when drawOnPlay is set.
 */
using UnityEngine;

public class DrawBounds : MonoBehaviour {

    public Color gizmoColorBase = new Color(1,1,1,0.5f);
    public Bounds bounds;
    public float boundSizeMultiplier = 1.05f;
    public bool drawOnPlay;
  
	void Start () 
    {
        // Without a Renderer, bounds keeps its inspector value.
        if (GetComponent<Renderer>() != null)
        {
            bounds = GetComponent<Renderer>().bounds;
        }
	}


    public void OnDrawGizmos()
    {
        if (!Application.isPlaying || drawOnPlay)
        {
            Gizmos.matrix = transform.localToWorldMatrix;
            Gizmos.color = gizmoColorBase;
            Gizmos.DrawCube(bounds.center, bounds.size * boundSizeMultiplier);
        }
    }
}
