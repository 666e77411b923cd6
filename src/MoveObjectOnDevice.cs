/*
 * Once in Awake, shifts the object's world position by positionChangeVector when the screen is not
 * big; otherwise the object stays put.
 */
using UnityEngine;
using ParkingGame;

public class MoveObjectOnDevice : MonoBehaviour {

    public Vector3 positionChangeVector;
	// Use this for initialization
	void Awake () {
        CheckAndMove();
	}

    private void CheckAndMove() {
        if (!Util.IsScreenBig()) {
            transform.position = transform.position + positionChangeVector;
        }
    }
}
