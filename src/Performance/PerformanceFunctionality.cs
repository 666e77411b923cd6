/*
 * Declares feature identifiers with explicit values 0 to 9; NONE is 0, the default.
 */
using UnityEngine;

namespace Performance
{
	public enum PerformanceFunctionality
	{
		NONE = 0,
		MIRRORS = 1,
		LIGHTMAPS = 2,
		EVERYPLAY = 3,
		CAMERA_SETTINGS = 4,
		QUALITY_SETTINGS = 5,
		SKYBOX = 6,
		TRAFFIC = 7,
		LIGHTING = 8,
		VIDEO_ADS = 9,
	}


}
