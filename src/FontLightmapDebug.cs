/*
 * Shows the renderer's lightmap index and its four scale/offset components as text on an
 * exSpriteFont, in edit mode too. It also turns fontPivot to face the car camera when one exists.
 */
using UnityEngine;
using ParkingGame.Cameras;

[ExecuteInEditMode]
public class FontLightmapDebug : MonoBehaviour {

    public Vector4 RendererScaleOffset
    {
        get { return thisRenderer.lightmapScaleOffset; }
        set { thisRenderer.lightmapScaleOffset = value; }
    }
    public int lightmapIndex = -1;
    public Vector4 lightmapOffset;
    public exSpriteFont font;

    private Renderer thisRenderer;	
    public Transform fontPivot;

	void Start () 
    {
        thisRenderer = GetComponent<Renderer>();
	}
	
	void Update () 
    {
        if (font != null)
        {
            // With index 0 and scale/offset (1,1,0,0), the text reads "0", "offset:", "x=1",
            // "y=1", "z=0", "w=0" on separate lines.
            font.text = thisRenderer.lightmapIndex + "\noffset:\n" + "x="+RendererScaleOffset.x + "\n" + "y=" + RendererScaleOffset.y + "\n" + "z=" + RendererScaleOffset.z + "\n" + "w=" + RendererScaleOffset.w;
            font.Commit();
            // Multiline is switched on because the text contains line breaks.
            if (!font.useMultiline)
            {
                font.useMultiline = true;
            }

            // Skips the look-at when the scene has no CameraSettingsManager instance.
            if (CameraSettingsManager.Instance != null && CameraSettingsManager.Instance.CarCamera)
            {
                fontPivot.LookAt(CameraSettingsManager.Instance.CarCamera.transform);                
            }
        }
	}
}
