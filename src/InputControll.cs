using UnityEngine;

/// <summary>
/// One named input source (a touch control, a bar, a pad): PlayerInput reads the Value of every
/// active InputControll whose name is one of its inputs ("Throttle", "Brakes", "Steer",
/// "HandBrake", "CyclicUpDown", "CyclicLeftRight").
/// </summary>
public class InputControll : MonoBehaviour
{
	/// <summary>
	/// The input this control feeds; several controls on one object each have their own name.
	/// </summary>
	public new string name;

	public float Value { get; set; }
}
