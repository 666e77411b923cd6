/*
 * Relays each CollectPause call to PMMakePauseEvent subscribers, if any.
 */
using UnityEngine;

public class IOSPauseCollector : MonoBehaviour {

	public event AdAction PMMakePauseEvent;

	public void CollectPause ()
	{		
		if (PMMakePauseEvent != null)
		{
			PMMakePauseEvent ();
		}

	}

}
