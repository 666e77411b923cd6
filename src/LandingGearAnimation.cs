/*
 * Plays landing-gear show and hide clips on one Animation, reached through a singleton that is
 * found once and cached. Each request is compared with the static landingGearState, which Start
 * sets to shown, so repeat requests do nothing. A change stores the new state and plays the
 * matching clips.
 */
using UnityEngine;
using ParkingGame;
using ParkingGame.Gameplay;

public class LandingGearAnimation : MonoBehaviour {

	private static LandingGearAnimation instance;
	public Animation LandingGearAnim;

	public static LandingGearAnimation Instance {
		get {
			if (instance == null)
				instance = FindObjectOfType (typeof(LandingGearAnimation)) as LandingGearAnimation;
			return instance;
		}
	}

	public static  LandingGearState landingGearState;

	// Use this for initialization
	void Start () {

		landingGearState = LandingGearState.isShow;

	}

	public static void ShowHideLandingGear(LandingGearState animationLandingGear)
	{
		Instance.showHideLandingGear(animationLandingGear);
	}

	private void showHideLandingGear(LandingGearState animationLandingGear)
	{
		if (animationLandingGear == landingGearState){
			return;
		}
		landingGearState = animationLandingGear;

		switch (animationLandingGear)
		{
		case LandingGearState.isShow:

			// An Animation named ConcordAnims also plays its own clip. The generic ShowGear or
			// HideGear clip plays in both cases, but ShowGear plays only when a GameManager
			// instance exists.
			switch(LandingGearAnim.name)
			{
			case "ConcordAnims":
				LandingGearAnim.Play("GearShow");
				break;
			}

			if(GameManager.Instance){
				LandingGearAnim.Play("ShowGear");
			}

			break;

		case LandingGearState.isHide:

			switch(LandingGearAnim.name)
			{
			case "ConcordAnims":
				LandingGearAnim.Play("GearHide");
				break;
			}

			LandingGearAnim.Play("HideGear");
			break;

		}


	}

	public void ConcordAnim_dziub1()
	{

		LandingGearAnim.Play("dziub1");
	}

	public void ConcordAnim_dziub2()
	{
		
		LandingGearAnim.Play("dziub2");
	}



}
