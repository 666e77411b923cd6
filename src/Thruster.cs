/*
 * Marks a thrust point with its role and maximum force.
 */
using UnityEngine;

public class Thruster : MonoBehaviour
{
	public enum ThrusterType
	{
		Forward,
		Brakes,
		Horizontal,
		Vertical
	}

	public float maxForce;
	public Thruster.ThrusterType type;

	private void Start()
	{
	}
}
