/*
 * Keeps the radar camera over the player's vehicle on the X-Z plane while its height stays fixed.
 * Start hooks into GameManager either at once or when InstanceInit fires, and HandleInstanceInit
 * then subscribes to vehicle loads and restarts. A vehicle load snaps the camera above the new
 * vehicle and turns on following in LateUpdate. A restart stops following until the next load.
 */
using ParkingGame.Cameras;
using ParkingGame.Gameplay;
using ParkingGame.VehicleSettings;
using UnityEngine;

//This script is on the radar camera
public class MRCameraFollowAfterTarget : MonoBehaviour {
    //Initial camera position, without Y.
    private Vector3 tmpPosition = Vector3.zero;
    private bool canFollow;


    //Target to follow.
    public Transform target;
    private Transform thisTransform;

    private void Start() {

        thisTransform = transform;
        if (GameManager.Instance == null)
            GameManager.InstanceInit += HandleInstanceInit;
        else
            HandleInstanceInit();
    }

    private void OnDestroy() {
        GameManager.InstanceInit -= HandleInstanceInit;
        if (GameManager.Instance != null) {
            GameManager.Instance.VehicleLoaded -= HandleVehicleLoaded;
            GameManager.Instance.GameRestart -= HandleGameRestart;
        }
    }


    private void LateUpdate() {
        //X and Z follow, mantaining the Y.
        if (canFollow && target != null) {
            tmpPosition.x = target.position.x;
            tmpPosition.z = target.position.z;
            thisTransform.position = tmpPosition;
        }
    }

    private void HandleInstanceInit() {

        // Unsubscribes first, so the vehicle and restart handlers are added only once.
        GameManager.InstanceInit -= HandleInstanceInit;

        GameManager.Instance.VehicleLoaded += HandleVehicleLoaded;
        GameManager.Instance.GameRestart += HandleGameRestart;

    }

    private void HandleGameRestart() {
        canFollow = false;
    }

    private void HandleVehicleLoaded() {

        //Target is the player.
        target = GameManager.Instance.Vehicle.transform;


        if (target != null) {
            // Y comes from the camera's current height: a camera at y=50 and a vehicle at
            // (10,0,-3) give (10,50,-3).
            tmpPosition = new Vector3(target.position.x, thisTransform.position.y, target.position.z);
        }

        thisTransform.position = tmpPosition;
        canFollow = true;
    }
}
