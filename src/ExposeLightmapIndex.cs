/*
 * Mirrors the renderer's lightmap index and scale/offset into public fields, in edit mode too, so
 * they can be viewed and edited. Each frame, a field that differs from the renderer is pushed to
 * it; otherwise the field is reread.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ExposeLightmapIndex : MonoBehaviour {

    public Vector4 RendererScaleOffset
    {
        get { return thisRenderer.lightmapScaleOffset; }        
        set { thisRenderer.lightmapScaleOffset = value; }
    }
    public int lightmapIndex = -1;
    public Vector4 lightmapOffset;
    
    public Renderer thisRenderer;

	void Start () 
    {
        thisRenderer = GetComponent<Renderer>();
        lightmapIndex = thisRenderer.lightmapIndex;
        lightmapOffset = RendererScaleOffset;
	}
	
	// Update is called once per frame
	void Update () 
    {
        if (thisRenderer != null)
        {
            // Any difference is settled in favour of the field, so a change made to the renderer
            // by other code is replaced by the field's value on the next frame.
            if (lightmapIndex != thisRenderer.lightmapIndex)
            {
                thisRenderer.lightmapIndex = lightmapIndex;
            }
            else
            {
                lightmapIndex = thisRenderer.lightmapIndex;
            }

            if (lightmapOffset != RendererScaleOffset)
            {
                RendererScaleOffset = lightmapOffset;

            }
            else
            {
                lightmapOffset = RendererScaleOffset;
            }
        }
	}
}
