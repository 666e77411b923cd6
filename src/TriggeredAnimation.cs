using UnityEngine;

/// <summary>
/// The receiver of a UniversalTrigger's messages (gates, barriers): AnimationStart plays the object's
/// startAnimation clip, AnimationBack its backAnimation clip.
/// </summary>
[RequireComponent(typeof(Animation))]
public class TriggeredAnimation : MonoBehaviour
{
	public string startAnimation = "open";
	public string backAnimation = "close";

	private void AnimationStart()
	{
		GetComponent<Animation>().Play(startAnimation);
	}

	private void AnimationBack()
	{
		GetComponent<Animation>().Play(backAnimation);
	}
}
