/*
 * Computes the object's bounds once at Start, in edit mode too, and keeps them in a public field
 * without refreshing them.
 */
using UnityEngine;
using ParkingGame;

[ExecuteInEditMode]
public class CalculateBoundsUpdate : MonoBehaviour {

    public Bounds bounds;	
	void Start () 
    {
        bounds = Util.CalculateObjectBounds(gameObject);
    }
	
	void Update () 
    {
	}
}
