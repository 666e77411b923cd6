/*
 * On Awake, fills empty main textures of the listed materials from Resources. It uses the
 * high-resolution paths on HD screens or screens larger than 960 pixels that are not low-memory,
 * and the low-resolution paths otherwise. Materials with an _AlphaTex property also receive the
 * matching alpha texture.
 */
using System;
using UnityEngine;

public class TextureQualityLoader : MonoBehaviour
{
	
	[Serializable]
	public class MaterialData
	{
		public Material material;

		public string pathHiResAndroid_alpha;
		public string pathHiResAndroid_no_alpha;
		public string pathLowResAndroid_alpha;
		public string pathLowResAndroid_no_alpha;
	}

	public MaterialData[] materialData;
	public bool isEnabled = true;
	public bool clearOnDestroy = true;

	void Awake ()
	{

		if(!isEnabled)
			return;
			
			bool hdAssetsAvailable = false;
		// For a 1280x800 screen the larger side is 1280, which passes even when IsScreenHD is
		// false.
		if(ParkingGame.Util.IsScreenHD() || Mathf.Max(Screen.width, Screen.height) > 960) //allow the texture upgrade for Nexus 7 as well 
		{
				
			// A high-resolution screen alone is not enough; the device must also pass the memory
			// check.
			if (!ParkingGame.Util.IsLoMemory(512)) //check for the non lo memory devices
				hdAssetsAvailable = true; 
		}
		for (int i = 0; i < materialData.Length; i++)
		{
			// Materials that already have a main texture are skipped, so an assigned texture is
			// never replaced.
			if (materialData[i] != null && materialData[i].material.mainTexture == null)
			{
				if(hdAssetsAvailable)
				{
					// The as cast yields null when the path loads nothing or loads something that
					// is not a Texture2D.
					materialData[i].material.mainTexture = Resources.Load(materialData[i].pathHiResAndroid_no_alpha, typeof(Texture2D)) as Texture2D;
					if(materialData[i].material.HasProperty( "_AlphaTex"))
					{
						materialData[i].material.SetTexture("_AlphaTex",Resources.Load(materialData[i].pathHiResAndroid_alpha, typeof(Texture2D)) as Texture2D);
					}
				}
				else
				{
					materialData[i].material.mainTexture = Resources.Load(materialData[i].pathLowResAndroid_no_alpha, typeof(Texture2D)) as Texture2D;
					if(materialData[i].material.HasProperty( "_AlphaTex"))
					{
						materialData[i].material.SetTexture("_AlphaTex",Resources.Load(materialData[i].pathLowResAndroid_alpha, typeof(Texture2D)) as Texture2D);
					}
				}
			}
		}
	}
}
