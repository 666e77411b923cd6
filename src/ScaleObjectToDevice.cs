/*
 * In Awake, when the screen is not big, multiplies the object's x and y local scale by newScale
 * and sets z to 1.
 */
using UnityEngine;
using ParkingGame;

public class ScaleObjectToDevice : MonoBehaviour {

    public float newScale = 1.6f;

    private Vector3 originalScale;

    void Awake() {
        originalScale = transform.localScale;
        CheckAndScale();
    }

    void CheckAndScale() {
        if (!Util.IsScreenBig()) {            
            if (newScale != 1f) {
                transform.localScale = new Vector3(originalScale.x * newScale, originalScale.y * newScale, 1f);
            }
        }
    }
}
