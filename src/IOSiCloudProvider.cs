/*
 * Reparents this object under a non-null parent and logs initialization in debug builds only.
 */
using UnityEngine;

public class IOSiCloudProvider : MonoBehaviour {



	public void Initialize(Transform parent){
		if (parent != null) {
			transform.SetParent (parent);
		}

		if(BRANODEX.Utils.PMLogger.DEBUG){
			Debug.Log ("----> iCloud Init");
		}
	}
}
