/*
 * Keeps the camera named ValvitixCamera enabled while more enables than disables have been
 * requested, using a static counter shared by all callers; the camera is looked up lazily and
 * cached.
 */
using UnityEngine;

public class PMCameraControler {

	
	
	private static int cameraSemafor = 0;
	private static Camera valvitixCamera;
	
	
	public static void UpdateCamera()
	{
		
		
		if(valvitixCamera == null)
		{
			valvitixCamera = FindValvitixCamera();
		}		

		if(valvitixCamera != null && cameraSemafor > 0)
		{
	
			valvitixCamera.enabled = true;
		}
		else if(valvitixCamera != null)
		{
		
			valvitixCamera.enabled = false;
		}
	
	}
	
	public static void EnableValvitixCamera()
	{
		if(valvitixCamera == null)
		{
			valvitixCamera = FindValvitixCamera();
		}		
		
		cameraSemafor++;
		
		if(BRANODEX.Utils.PMLogger.DEBUG) BRANODEX.Utils.PMLogger.Log("PMCameraControler EnableValvitixCamera " + cameraSemafor, BRANODEX.Utils.PMLogLevel.LOW);
		
		if(cameraSemafor > 0 && valvitixCamera != null)
			valvitixCamera.enabled = true;
	}
	
	public static void DisableValvitixCamera()
	{		
		
		if(valvitixCamera == null)
		{
			valvitixCamera = FindValvitixCamera();
		}		
		
		// Calls must be paired with EnableValvitixCamera; the count is not clamped, so an extra
		// disable leaves it negative and the next enable keeps the camera off.
		cameraSemafor--;
		
		if(BRANODEX.Utils.PMLogger.DEBUG) BRANODEX.Utils.PMLogger.Log("PMCameraControler DisableValvitixCamera " + cameraSemafor, BRANODEX.Utils.PMLogLevel.LOW);
		
		if(cameraSemafor <=0 && valvitixCamera != null)
		{
			valvitixCamera.enabled = false;
		}
	}
	
	/// <summary>
	/// Camera.allCameras lists only enabled cameras, so a disabled camera is reachable only through
	/// the cached reference; if several share the name, the last one wins.
	/// </summary>
	private static Camera FindValvitixCamera()
	{
		Camera[] cameras = Camera.allCameras;
		Camera valvitixCamera = null;
		for(int i = 0; i != cameras.Length; i++)
		{
			if(cameras[i].name == "ValvitixCamera")
			{
				valvitixCamera = cameras[i];
			}
		}
		
		return valvitixCamera;
	}
}
