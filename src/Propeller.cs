/*
 * Each LateUpdate reads the aircraft speed from FlyScript.speedAirPlane and shows one of four
 * blade meshes by speed band. It then spins this object about its z axis, in the reverse direction
 * when invert is set.
 */
using UnityEngine;

public class Propeller : MonoBehaviour
{
	public bool invert = false;
	public GameObject SlowPropeller;	
	public GameObject FastPropeller1;
	public GameObject FastPropeller2;
	public GameObject FastPropeller3;
	private float rotSpeed;

	void LateUpdate ()
	{
		rotSpeed = FlyScript.speedAirPlane;
		// Below 20 only the slow mesh shows and the spin is speed times 10 degrees per frame,
		// skipped at 1 or less, so a speed of 10 turns 100 degrees a frame.
		if (rotSpeed < 20){
			SlowPropeller.GetComponent<Renderer>().enabled =true;
			FastPropeller1.GetComponent<Renderer>().enabled = false;
			FastPropeller2.GetComponent<Renderer>().enabled = false;
			FastPropeller3.GetComponent<Renderer>().enabled = false;
			if (rotSpeed>1){
				if (invert){
					gameObject.transform.Rotate (Vector3.back * rotSpeed * 10);
				}else{
					gameObject.transform.Rotate (Vector3.forward * rotSpeed * 10);
				}
			}
		} else if (rotSpeed < 100){
			// From 20 up the factor falls to 0.1, so a speed of 50 turns 5 degrees a frame, and
			// the bands at 100 and 200 add the second and third fast meshes.
			SlowPropeller.GetComponent<Renderer>().enabled =false;
			FastPropeller1.GetComponent<Renderer>().enabled = true;
			FastPropeller2.GetComponent<Renderer>().enabled = false;
			FastPropeller3.GetComponent<Renderer>().enabled = false;
			if (invert){
				gameObject.transform.Rotate (Vector3.back * rotSpeed * 0.1f);
			}else{
				gameObject.transform.Rotate (Vector3.forward * rotSpeed * 0.1f);
			}
		} else if(rotSpeed < 200){
			SlowPropeller.GetComponent<Renderer>().enabled =false;
			FastPropeller1.GetComponent<Renderer>().enabled = true;
			FastPropeller2.GetComponent<Renderer>().enabled = true;
			FastPropeller3.GetComponent<Renderer>().enabled = false;
			if (invert){
				gameObject.transform.Rotate (Vector3.back * rotSpeed * 0.1f);
			}else{
				gameObject.transform.Rotate (Vector3.forward * rotSpeed * 0.1f);
			}
		}else{
			SlowPropeller.GetComponent<Renderer>().enabled =false;
			FastPropeller1.GetComponent<Renderer>().enabled = true;
			FastPropeller2.GetComponent<Renderer>().enabled = true;
			FastPropeller3.GetComponent<Renderer>().enabled = true;
			if (invert){
				gameObject.transform.Rotate (Vector3.back * rotSpeed * 0.1f);
			}else{
				gameObject.transform.Rotate (Vector3.forward * rotSpeed * 0.1f);
			}
		}
	}
}
