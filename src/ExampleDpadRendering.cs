/*
 * While the DynamicDpad is touched, moves the pad base and knob objects to the world positions the
 * pad reports, keeping each object's own depth. It shows or hides both objects to match the touch
 * state.
 */
using UnityEngine;

public class ExampleDpadRendering : MonoBehaviour
{
	public DynamicDpad dynamicDpad;
	public GameObject dpad;
	public GameObject dpadKnob;

	private void Update()
	{
		if (dynamicDpad != null)
		{
			if (dynamicDpad.HasTouch)
			{
				if (dpad != null)
				{
					dpad.transform.position = dynamicDpad.GetWorld(dpad.transform.position.z);
					// SetActive is called only when the state differs, not every frame.
					if (dpad.gameObject.activeInHierarchy != dynamicDpad.HasTouch)
					{
						dpad.SetActive(dynamicDpad.HasTouch);
					}
				}

				if (dpadKnob != null)
				{
					dpadKnob.transform.position = dynamicDpad.GetKnobWorld(dpadKnob.transform.position.z);
					if (dpadKnob.gameObject.activeInHierarchy != dynamicDpad.HasTouch)
					{
						dpadKnob.SetActive(dynamicDpad.HasTouch);
					}
				}
			}
			else
			{
				// Without a touch the objects are only hidden and not moved, so they keep their
				// last position.
				if (dpad != null)
				{
					if (dpad.gameObject.activeInHierarchy != dynamicDpad.HasTouch)
					{
						dpad.SetActive(dynamicDpad.HasTouch);
					}
				}

				if (dpadKnob != null)
				{
					if (dpadKnob.gameObject.activeInHierarchy != dynamicDpad.HasTouch)
					{
						dpadKnob.SetActive(dynamicDpad.HasTouch);
					}
				}
			}
		}
	}
}
