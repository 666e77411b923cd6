using System.Linq;
using UnityEngine;


/// <summary>
/// A script for setting the render queue of a renderer's materials. This script
/// may be attached to any game object that has a component derived from Renderer.
/// </summary>
public class SetRenderQueue : MonoBehaviour
{
    /// <summary>
    /// The render queue for our material i.e. 3050 would be rendered
    /// after any materials that have a queue <= 3050.
    /// </summary>
    [SerializeField]
    protected int[] m_queues = new int[] { 3000 }; // default is 3000, the transparent queue
	
    /// <summary>
    /// Upon awake we fetch the renderer component of this object and
    /// assign the value specified by queue to each of its materials.
    /// </summary>
    protected void Awake()
    {
        // The materials property yields per-renderer copies, so the new queue does not leak into
        // shared assets.
        Material[] materials = GetComponent<Renderer>().materials;

        // Stops at the shorter array: extra queues are ignored and extra materials keep their own
        // queue.
        for (int i = 0; i < materials.Length && i < m_queues.Length; i++)
            materials[i].renderQueue = m_queues[i];
    }
}
