/*
 * Swaps up to two mesh renderers to a wanted material and restores the original on game restart.
 * Start records the default from the first renderer present and subscribes only if one exists.
 */
using UnityEngine;
using ParkingGame.Gameplay;

public class WaypointColorChange : MonoBehaviour
{
	public Material materialWanted;
	public MeshRenderer meshRen1;
	public MeshRenderer meshRen2;
	private Material materialDefault;

	private void OnDestroy()
	{
		if (GameManager.Instance != null) {
			GameManager.Instance.GameRestart -= new System.Action (HandleGameRestart);
		}
	}
	
	void Start ()
	{
		if (meshRen1 != null) {
			materialDefault = meshRen1.sharedMaterial;
		} else if(meshRen2!=null) {
			materialDefault = meshRen2.sharedMaterial;
		}
		else{
			return;
		}

		GameManager.Instance.GameRestart += HandleGameRestart;
	}

	void HandleGameRestart ()
	{
		// Both renderers get the one recorded default, even if meshRen2 started with another
		// material.
		if (meshRen1 != null) {
			meshRen1.sharedMaterial = materialDefault;
		}
		if (meshRen2 != null) {
			meshRen2.sharedMaterial = materialDefault;
		}
	}	
 
	public void ChangeMaterial ()
	{
		if (meshRen1 != null) {
			meshRen1.sharedMaterial = materialWanted;
		}
		if (meshRen2 != null) {
			meshRen2.sharedMaterial = materialWanted;
		}
	}
}
