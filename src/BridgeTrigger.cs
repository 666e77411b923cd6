/*
 * Drives the crane animation on the object named DzwigAnim. Entering plays down only while idle is
 * playing; leaving plays up and then queues idle unless down is still playing. Colliders whose
 * grandparent is named Trailer are ignored.
 */
using UnityEngine;

public class BridgeTrigger : MonoBehaviour
{
	[HideInInspector]
	public Animation craneAnim;
	
	private void Start ()
	{
		GameObject g = GameObject.Find ("DzwigAnim");
		craneAnim = g.GetComponent <Animation>();
	}

	private void OnTriggerEnter (Collider otherCollider)
	{
		if (otherCollider.transform.parent.transform.parent.name.Equals ("Trailer"))
		{
			return;
		}

		if (craneAnim.IsPlaying ("idle"))
		{
			craneAnim.Stop ();
			craneAnim.Play ("down");
		}
	}

	private void OnTriggerExit (Collider otherCollider)
	{
		if (otherCollider.transform.parent.transform.parent.name.Equals ("Trailer"))
		{
			return;
		}
		
		if (!craneAnim.IsPlaying ("down"))
		{
			craneAnim.Play ("up");
			craneAnim.PlayQueued ("idle");
		}
	}
}
