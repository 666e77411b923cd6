using UnityEngine;


public class SetCameraViewPort : MonoBehaviour
{

   /// <summary>
   /// Square viewport, so one world unit spans the same screen length on both axes.
   /// </summary>
   private const float kAspect = 1f;
   public Camera cam;

	// Use this for initialization
	void Start ()
   {
      this.cam.aspect = kAspect;
	}
}
