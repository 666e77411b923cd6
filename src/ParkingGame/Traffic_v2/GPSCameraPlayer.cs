/*
 * Drives a top-down minimap camera that follows the player's vehicle. Awake subscribes to
 * GameManager's VehicleLoaded to pick up the vehicle transform. Update then renders and moves the
 * camera only once every framesToUpdate frames, copying the vehicle's yaw and its horizontal
 * position at the fixed height mapHeigth.
 */
using ParkingGame.Gameplay;
using UnityEngine;

namespace ParkingGame.Traffic_v2
{
    public class GPSCameraPlayer : MonoBehaviour
    {
        public float mapHeigth = 1050f;
        public int framesToUpdate = 3;

        private Transform _transform ;
        private Transform followTarget ;
        private Vector3 _tmpRot ;
        private Vector3 _tmpPos ;
        private Camera _renderCamera;
        int _count;
        private void Awake ()
        {
            _transform = GetComponent<Transform>();
            GameManager.Instance.VehicleLoaded += OnVehicleLoaded;
            _renderCamera = GetComponent<Camera>();
        }
       
        private void OnVehicleLoaded ()
        {
            if (GameManager.Instance.Vehicle != null)
            {
                followTarget = GameManager.Instance.Vehicle.transform;
            }
        }
        private void Update ()
        {
            // Rendering tests the count before the increment and the move below tests it after, so
            // with 3 the camera moves when the count goes from 2 to 3 and renders that pose on the
            // next frame.
            _renderCamera.enabled = (_count % framesToUpdate == 0);   
            _count++;
            
            if (followTarget != null && _count % framesToUpdate == 0) // optimization
            {
                _tmpRot = _transform.eulerAngles;
                _tmpRot.y= followTarget.eulerAngles.y;
                _transform.eulerAngles = _tmpRot;
                
                _tmpPos = followTarget.position;
                _tmpPos.y = mapHeigth;
                _transform.position = _tmpPos;   
            }	
        }
    }
}
