/*
 * At Start, leaves the object active only when the HD screen check equals enabledInHD.
 */
using ParkingGame;
using UnityEngine;

public class EnableObjectForDevice : MonoBehaviour {

    public bool enabledInHD;

	// Use this for initialization
	void Start () {
        gameObject.SetActive(enabledInHD && Util.IsScreenHD() || !enabledInHD && !Util.IsScreenHD());
	}
}
