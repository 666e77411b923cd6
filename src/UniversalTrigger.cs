/*
 * Forwards trigger entries and exits on the Vehicle layer to AnimObject as AnimationStart and
 * AnimationBack messages; colliders on any other layer are ignored.
 */
using UnityEngine;

public class UniversalTrigger : MonoBehaviour
{
	public GameObject AnimObject;

	private void OnTriggerEnter (Collider otherCollider)
	{
		if (otherCollider.gameObject.layer != LayerMask.NameToLayer ("Vehicle"))
		{
			return;
		}
		
		AnimObject.SendMessage ("AnimationStart");
	}
	
	private void OnTriggerExit (Collider otherCollider)
	{
		if (otherCollider.gameObject.layer != LayerMask.NameToLayer ("Vehicle"))
		{
			return;
		}
		
		AnimObject.SendMessage ("AnimationBack");
	}
}
