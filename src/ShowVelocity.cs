/*
 * Each frame writes the Rigidbody's velocity, speed and angular velocity to the font as upper-case
 * text.
 */
using UnityEngine;

public class ShowVelocity : MonoBehaviour 
{



    public exSpriteFont font;
	void Update () 
    {
        if (font != null)
        {
            // The speed is the magnitude times 3.6 with two decimals, so 10 shows as 36.00.
            font.text = ("v = " + GetComponent<Rigidbody>().velocity.ToString() + "\n vmag = " + (GetComponent<Rigidbody>().velocity.magnitude * 3.6f).ToString("F2") + "\nang=" + GetComponent<Rigidbody>().angularVelocity.ToString("F2")).ToUpper();
        }
	}
}
