/*
 * Plays two particle systems and a random sound when the first vehicle enters the zone, counting
 * vehicles inside so that overlapping entries don't retrigger. Colliders whose grandparent is
 * named Trailer are skipped, so a trailer never counts on its own. The count and particles reset
 * when GameManager reports a level load, and that subscription happens either at once or after the
 * instance appears. The local position of rootAnim is saved to and restored from the element
 * parameters.
 */
using UnityEngine;
using System.Collections.Generic;
using ParkingGame.Gameplay;
using ParkingGame.Levels;

public class FireworksTrigger : LevelElement
{
	public Transform rootAnim;
	public ParticleSystem fireworksAnim1;
	public ParticleSystem fireworksAnim2;
	[HideInInspector]
	public int objectCount = 2;
	
	private int inZone;
	public AudioClip[] fireworksSounds = null;


	protected override void Awake ()
	{
		base.Awake ();
		
		if (GameManager.Instance != null)
		{
			GameManager.Instance.LevelLoaded += HandleLevelLoaded;
		}
		else
		{
			// GameManager may not exist yet at Awake, so InstanceInit defers the LevelLoaded
			// subscription until it does.
			GameManager.InstanceInit += HandleInstanceInit;
		}
	}

	private void HandleInstanceInit ()
	{
		GameManager.Instance.LevelLoaded += HandleLevelLoaded;
	}

	protected override void OnDestroy ()
	{
		base.OnDestroy ();
		
		if (GameManager.Instance != null)
		{
			GameManager.Instance.LevelLoaded -= HandleLevelLoaded;
		}
		
		// Removed regardless of Instance, since the deferred handler may still be attached if the
		// instance never appeared.
		GameManager.InstanceInit -= HandleInstanceInit;
	}

	public override void ResetObjectState ()
	{

	}

	private void HandleLevelLoaded ()
	{
		inZone = 0;
		
		fireworksAnim1.Stop ();
		fireworksAnim2.Stop ();
		
		fireworksAnim1.Clear ();
		fireworksAnim2.Clear ();
	}

	private void HandleGameRestart ()
	{
		inZone = 0;
		
		fireworksAnim1.Stop ();
		fireworksAnim2.Stop ();
		
		fireworksAnim1.Clear ();
		fireworksAnim2.Clear ();
	}

	private void OnTriggerEnter (Collider otherCollider)
	{
		if (otherCollider.gameObject.layer != LayerMask.NameToLayer ("Vehicle"))
		{
			return;
		}
		
		if (otherCollider.transform.parent.transform.parent.name.Equals ("Trailer"))
		{
			return;
		}
		
		// Only the step from zero to one starts the effects; for example, with one vehicle inside
		// (inZone 1), a second entry just raises the count to 2.
		if (inZone == 0)
		{
			fireworksAnim1.Play ();
			fireworksAnim2.Play ();
			
			int rand = Random.Range (0, fireworksSounds.Length);
			
			GetComponent<AudioSource> ().clip = fireworksSounds [rand];
			GetComponent<AudioSource> ().PlayOneShot (GetComponent<AudioSource> ().clip);
		}

		inZone++;
	}

	private void OnTriggerExit (Collider otherCollider)
	{
		if (otherCollider.gameObject.layer != LayerMask.NameToLayer ("Vehicle"))
		{
			return;
		}
		
		if (otherCollider.transform.parent.transform.parent.name.Equals ("Trailer"))
		{
			return;
		}
		
		// Exit lowers the count and pulls a negative value back to zero.
		inZone--;
		if (inZone < 0)
		{
			inZone = 0;
		}
	}
	
	protected override void ElementParametersLoaded ()
	{
		base.ElementParametersLoaded ();
		if (elementParameters != null)
		{
			// Unboxed as float, matching the float values stored by ElementParametersSaving.
			rootAnim.localPosition = new Vector3 ((float)elementParameters ["posX"], (float)elementParameters ["posY"], (float)elementParameters ["posZ"]);	
		}
	}

	protected override void ElementParametersSaving ()
	{
		base.ElementParametersSaving ();
		
		if (elementParameters == null)
		{
			elementParameters = new Dictionary<object, object> ();
		}
		
		elementParameters ["posX"] = rootAnim.localPosition.x;
		elementParameters ["posY"] = rootAnim.localPosition.y;
		elementParameters ["posZ"] = rootAnim.localPosition.z;
	}
}
