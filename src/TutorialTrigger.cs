/*
 * A level element that opens a numbered tutorial menu and pauses the level when a collider on the
 * Vehicle layer enters it. It fires once; a game restart re-arms it only when repeatAfterRestart
 * is set. The index and repeat flag are saved with the level parameters.
 */
using UnityEngine;
using ParkingGame.Levels;
using ParkingGame.Gameplay;
using System.Collections.Generic;

public class TutorialTrigger : LevelElement {
	public int tutorialIndex = 0;
	public bool repeatAfterRestart = false;

	private bool triggeredOnce = false;
	
	void Start()
	{
		GameManager.Instance.GameRestart += HandleGameRestart;
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
		
		// The manager may already be gone during teardown, so the handler is only removed when an
		// instance exists.
		if (GameManager.Instance != null)
			GameManager.Instance.GameRestart -= HandleGameRestart;
	}

	void OnTriggerEnter(Collider coll)
	{
		if(coll.gameObject.layer == LayerMask.NameToLayer("Vehicle") && !triggeredOnce){
			triggeredOnce = true;
			// The menu name comes from the index: index 2 opens "Tutorial_2".
			MenuManager.Instance.OpenMenu("Tutorial_" + tutorialIndex);
			GameManager.Instance.PauseLevel(true);
		}
	}

	void HandleGameRestart ()
	{
		if (repeatAfterRestart)
			triggeredOnce = false;
	}

	#region ISerializableLevelElement implementation
	
	protected override void ElementParametersSaving ()
	{
		base.ElementParametersSaving ();
		
		if(elementParameters == null)
			elementParameters = new Dictionary<object, object>();
		
		elementParameters["index"] = tutorialIndex;
		elementParameters["repeat"] = repeatAfterRestart;
	}
	
	protected override void ElementParametersLoaded ()
	{
		base.ElementParametersLoaded ();
		
		// Without stored parameters, the current field values are kept.
		if(elementParameters != null){
			tutorialIndex = (int)elementParameters["index"];
			repeatAfterRestart = (bool)elementParameters["repeat"];
		}
	}
	
	#endregion
}
