/*
 * Draws the named icon file as a gizmo at the object's position, only outside play mode and only
 * when a file name is set.
 */
using UnityEngine;

public class DrawGizmoIcon : MonoBehaviour {

    public Color gizmoColorBase = new Color(1,1,1,0.5f);
    public string iconFileName = string.Empty;

    public void OnDrawGizmos()
    {
        if (!Application.isPlaying && !string.IsNullOrEmpty(iconFileName))
        {
            Debug.Log("DRAW");
            Gizmos.DrawIcon(transform.position, iconFileName);
        }
    }
}
