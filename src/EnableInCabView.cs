/*
 * Shows this GameObject only while the cabin camera is active on a vehicle whose camera settings
 * use mirrors, unless forceMirrorOff holds it hidden. Awake subscribes to camera-position changes
 * and vehicle loads, and OnDestroy unsubscribes from whichever manager still exists. The handlers
 * stay subscribed while the object is inactive, so they can switch it back on. A vehicle load
 * reads the current camera type, while a camera change uses the type passed in.
 */
using ParkingGame.Cameras;
using ParkingGame.Gameplay;
using ParkingGame.VehicleSettings;
using UnityEngine;
using CameraType = ParkingGame.Cameras.CameraType;


public class EnableInCabView : MonoBehaviour 
{
   private bool mirrorOff;

   /// <summary>
   /// Setting true hides the object at once. Setting false re-runs the vehicle-load check, so the
   /// object reappears if cabin view and mirrors allow it. Assigning the current value does
   /// nothing.
   /// </summary>
   public bool forceMirrorOff
   {
      private get
      {
         return this.mirrorOff;
      }

      set
      {
         if (this.mirrorOff != value)
         {
            this.mirrorOff = value;

            //in case we unlock the mirror we need to update again:
            if (!value)
            {
               this.HandleVehicleLoaded();
            }
            else
            {
               this.SetState(false);
            }
         }
      }
   }

   private void Awake()
   {
      CameraSettingsManager.Instance.CameraPositionChanged += this.HandleCameraSettingsManagerInstanceCameraPositionChanged;
      GameManager.Instance.VehicleLoaded += this.HandleVehicleLoaded;
   }

   private void OnDestroy()
   {
      if (CameraSettingsManager.Instance != null)
      {
         CameraSettingsManager.Instance.CameraPositionChanged -= this.HandleCameraSettingsManagerInstanceCameraPositionChanged;
      }

      if (GameManager.Instance != null)
      {
         GameManager.Instance.VehicleLoaded -= this.HandleVehicleLoaded;
      }
   }


   private void HandleVehicleLoaded()
   {
      if (!this.mirrorOff && VehicleSettingsManager.Instance.CurrentVehicleSettings.CameraSettings.UseMirrors)
      {
         this.SetState(CameraSettingsManager.Instance.CurrentCamType == CameraType.Cabin);
      }
      else
      {
         this.SetState(false);
      }
   }

   private void HandleCameraSettingsManagerInstanceCameraPositionChanged(RelativeCameraPosition arg1, CameraType arg2)
   {
      // Unlike HandleVehicleLoaded, this leaves the current state unchanged when mirrors are
      // forced off or the vehicle does not use them.
      if (!this.mirrorOff && VehicleSettingsManager.Instance.CurrentVehicleSettings.CameraSettings.UseMirrors)
      {
         this.SetState(arg2 == CameraType.Cabin);
      }
   }

   private void SetState(bool type)
   {
      gameObject.SetActive(type);
   }
}
