/*
 * In the editor, gives this object's mesh fixed UVs on its first six vertices, and can rescale the
 * object so its material's main texture shows at pixel size. OnDrawGizmos drives both: it sets the
 * UVs once, then redoes them and the scale each time pixelPerfect is switched on.
 */
using UnityEngine;

public class MeshMaster: MonoBehaviour {
	public Camera mainCamera;
	private bool isSetUVMapping=false;
	public bool pixelPerfect=false;
	private bool isSetPixelPerfect=false;
	public Vector2 SizeForPixelPerfect=new Vector2(1024,768);
	
	void Start () 
	{
		
	}
	//请设置0-1标准的UI坐标，不然会出现很多问题
	void SetMesh()
	{
		
		
		Mesh textMesh=((MeshFilter)gameObject.GetComponent("MeshFilter")).mesh;
		Vector3[] v=textMesh.vertices;
		Vector2[] uv=new Vector2[v.Length];
		Debug.Log("Vertcies Count="+v.Length);
		{
			// Needs at least six vertices. Entries past index 5 keep zero UVs.
			uv[0] = new Vector2(1,0);
			uv[1] = new Vector2(0,0);
			uv[2] = new Vector2(0,1);
			
			
			uv[3] = new Vector2(1,0);
			uv[5] = new Vector2(1,1);
			uv[4] = new Vector2(0,1);
			
		}
		textMesh.uv=uv;
	}
	void makePixelPerfect()
	{
		
		float x;
		float y;
		
		
		x=GetComponent<Renderer>().sharedMaterial.mainTexture.width/this.SizeForPixelPerfect.x;
		y=GetComponent<Renderer>().sharedMaterial.mainTexture.height/this.SizeForPixelPerfect.y;
		Vector3 scale;
		scale.z=1f;
		// Example: texture 512x384, SizeForPixelPerfect 1024x768, orthographicSize 5 gives x=y=0.5
		// and s≈1.333, so scale is about (6.67, 5, 1).
		float s=SizeForPixelPerfect.x/SizeForPixelPerfect.y;
		scale.x=mainCamera.orthographicSize*2f*s*x;
		scale.y=mainCamera.orthographicSize*2f*y;
		
			transform.localScale=scale;
		
	}
	void OnDrawGizmos() 
	{
		
		if(!isSetUVMapping)
		{	
			SetMesh();
			isSetUVMapping=true;
		}
		// Reacts only when the flag changes. Switching it off just records the new state and
		// leaves scale and UVs as they are.
		if(isSetPixelPerfect!=pixelPerfect)
		{
			isSetPixelPerfect=pixelPerfect;
			if(pixelPerfect)
			{
				
				SetMesh();
				makePixelPerfect();
			}
		}



	}
}
