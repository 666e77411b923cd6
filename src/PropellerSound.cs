/*
 * Serializable settings pairing a propeller AudioSource with pitch limits and a multiplier.
 */
using UnityEngine;




[System.Serializable]
public class PropellerSound {
	public AudioSource sound;
	public float pitchMin = 0.5f;
	public float pitchMax = 2.0f;
	public float pitchMultiplier = 0.8f;			
}
