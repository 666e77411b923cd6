using UnityEngine;

// T control point type
// U plottet object type
public abstract class ControlPointPlotterEditor<T, U> : MonoBehaviour
{
    /// <summary>
    /// Colours are picked per group of points when drawing gizmos.
    /// </summary>
    public Vector3 labelOffset = Vector3.one * 2;
    public Color[] groupColor = new Color[]{ Color.yellow, Color.cyan, Color.green, Color.magenta, Color.blue};
    public bool drawPointGizmos = true;
}
