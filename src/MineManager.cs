/*
 * Gives scene code a single MineManager through Instance, which searches the loaded scene on first
 * use and caches the result; Mine calls Explode through it.
 */
using UnityEngine;

public class MineManager : MonoBehaviour {
	private static MineManager _instance = null;

	private void Awake(){
	}

	public void Explode(Vector3 explosionPosition, Rigidbody target, float explosionForceMultiplier, float explosionRadius, float upwardsModifier){
	    Debug.LogError ("Mine Manager is disable. Removed NcEffects. Ask Tomas:)");
	}

	public static MineManager Instance{ 
		get { 
			if(_instance == null){
				_instance = FindObjectOfType (typeof(MineManager)) as MineManager;
			}
			return _instance;
		}
	}
}
