using System.Linq;
using CyroRex;
using ParkingGame.Gameplay;
using ParkingGame.Traffic_v2;
using UnityEngine;

namespace Start
{
	public static partial class Scenes
	{
		/// <summary>
		/// Rewind and ghosts in the game scene (build it after GameVehicles: the player's car gets its
		/// RigidbodyStateRecorder here; the traffic cars and pedestrians carry theirs in their prefabs, the
		/// comfort points theirs in GameElements). The readouts show the pedestrians and the ghost car. The GameStateRecorder records the round; the rewind UI (above the
		/// car controls) holds the RewindButton (shown while idle), the RewindOnDemandButton that slides
		/// in after a crash, and the RewindPanel that slides in while rewinding, with the RewindSlider
		/// (drag to a time), the RewindPlayButton (shown after a step back; resumes from the time set)
		/// and the RewindCloseButton (resumes from the newest time); a tint fades in while rewinding.
		/// The GhostManager records each round's drive and saves it, per level, when the round is finished;
		/// on the level's next loads the level's GhostTrigger (an element of its file, at z 3, met by the car's GhostSensor)
		/// replays it on the Ghost car, as the level's GhostLevelElement says.
		/// </summary>
		static void GameRewind(Transform root)
		{
			Make("GameStateRecorder", root).AddComponent<GameStateRecorder>();

			GameObject carObject = GameObject.Find("PlayerCar");
			Transform car = carObject != null ? carObject.transform : null;
			if (car != null)
			{
				car.gameObject.AddComponent<RigidbodyStateRecorder>();
				RewindCarWheels(car);
				// The ghost trigger takes a vehicle collider two levels down; it sits above the car so
				// only this sensor meets the trigger.
				GameObject sensor = Make("GhostSensor", Make("GhostSensorRig", car).transform, new Vector3(0f, 6f, 0f));
				sensor.layer = LayerMask.NameToLayer("Vehicle");
				sensor.AddComponent<BoxCollider>().isTrigger = true;
			}

			Readout.Add(root, "Pedestrians", () => PedestrianManager.Instance == null ? "" : string.Join("; ",
				PedestrianManager.Instance.GetComponentsInChildren<PedestrianBehaviour>(true).Select(p => "(" + p.transform.position.x.ToString("0.0")
					+ ", " + p.transform.position.z.ToString("0.0") + ") " + (!p.gameObject.activeInHierarchy ? "gone" : p.Crashed ? "knocked down" : p.Velocity > 0f ? "walking" : "standing"))));

			GameObject ui = Make("RewindUI", root, new Vector3(0f, 0f, -5f));
			ui.AddComponent<ShowElementWithGameRecorder>();

			Button rewind = RewindButton(ui.transform, "RewindButton", new Vector3(7f, 4f, 0f), "REWIND");
			rewind.gameObject.AddComponent<StartRewindCommand>();
			rewind.gameObject.AddComponent<ShowElementWithGameRecorderState>().stateEnabled = GameStateRecorder.RecorderState.Idle;

			Button onDemand = RewindButton(ui.transform, "RewindOnDemandButton", new Vector3(12f, 1f, 0f), "CRASH! REWIND?");
			onDemand.gameObject.AddComponent<StartRewindCommand>();
			RewindOnDemandAnimationController onDemandController = onDemand.gameObject.AddComponent<RewindOnDemandAnimationController>();
			onDemandController.gameObjectAnimation = RewindMove(onDemand.gameObject, new Vector3(12f, 1f, 0f), new Vector3(6f, 1f, 0f));
			onDemandController.rewindTimeButton = onDemand;
			onDemandController.stateWithRewindOnDemand = true;
			Readout.Add(root, "RewindOnDemand", () => onDemand.transform.localPosition.x < 11.9f ? "button in view" : "button out of view");

			GameObject panel = Make("RewindPanel", ui.transform, new Vector3(0f, 8f, 0f));
			GameObject sliderObject = Make("RewindSlider", panel.transform, new Vector3(-1f, 0f, 0f));
			sliderObject.AddComponent<BoxCollider>().size = new Vector3(8f, 1f, 0.1f);
			sliderObject.AddComponent<ObserverCollider>();
			DragSlider slider = sliderObject.AddComponent<DragSlider>();
			slider.length = 8f;
			slider.knob = Make("Knob", sliderObject.transform).transform;
			slider.knob.gameObject.AddComponent<exSpriteFont>().text = "|";
			sliderObject.AddComponent<GameRewindSliderBinding>().slider = slider;

			Button play = RewindButton(panel.transform, "RewindPlayButton", new Vector3(4.5f, 0f, 0f), "PLAY");
			play.gameObject.AddComponent<StopRewindCommand>().stopMethod = GameStateRecorder.StopRewindMethod.ContinueFromSetTime;
			GameObjectAnimation playAnimation = play.gameObject.AddComponent<GameObjectAnimation>();
			playAnimation.animationData = new[] { new AnimationData { animationType = AnimationData.AnimationType.Scale, scaleFrom = Vector3.zero, scaleTo = Vector3.one } };
			Button close = RewindButton(panel.transform, "RewindCloseButton", new Vector3(6.5f, 0f, 0f), "X");
			close.gameObject.AddComponent<StopRewindCommand>().stopMethod = GameStateRecorder.StopRewindMethod.ReturnToRecordingEnd;

			RewindPanelAnimationController panelController = panel.AddComponent<RewindPanelAnimationController>();
			panelController.gameObjectAnimation = RewindMove(panel, new Vector3(0f, 8f, 0f), new Vector3(0f, 2.5f, 0f));
			panelController.playButtonAnimation = playAnimation;

			GameObject tint = Make("RewindTint", ui.transform);
			Make("TintSprite", tint.transform).AddComponent<exSprite>();
			GameObjectAnimation tintAnimation = tint.AddComponent<GameObjectAnimation>();
			tintAnimation.animationData = new[] { new AnimationData { animationType = AnimationData.AnimationType.exSpriteAlpha, alphaFrom = 0f, alphaTo = 0.4f } };
			tint.AddComponent<MakeSpriteTransparentWithGameRecorderState>().stateTransparent = GameStateRecorder.RecorderState.Rewinding;

			GameObject ghost = Make("Ghost", root);
			Readout.Add(root, "GhostCar", () => ghost.activeSelf ? "ghost car at (" + ghost.transform.position.x.ToString("0.0") + ", " + ghost.transform.position.z.ToString("0.0") + ")" : "no ghost");
			GhostManager ghostManager = Make("GhostManager", root).AddComponent<GhostManager>();
			ghostManager.ghostBody = ghost.transform;
			ghostManager.ghostWheels = new[] { Make("GhostWheelFront", ghost.transform).transform, Make("GhostWheelRear", ghost.transform).transform };
			ghost.SetActive(false);
		}

		/// <summary>A tappable rewind button with its caption.</summary>
		static Button RewindButton(Transform parent, string name, Vector3 position, string caption)
		{
			GameObject go = Make(name, parent, position);
			go.AddComponent<BoxCollider>().size = new Vector3(1.8f, 1f, 0.1f);
			go.AddComponent<ObserverCollider>();
			go.AddComponent<exSpriteFont>().text = caption;
			return go.AddComponent<Button>();
		}

		/// <summary>A slide of the object between two local positions, timed in real time (the round is paused while rewinding).</summary>
		static GameObjectAnimation RewindMove(GameObject go, Vector3 from, Vector3 to)
		{
			GameObjectAnimation animation = go.AddComponent<GameObjectAnimation>();
			animation.animationData = new[] { new AnimationData { animationType = AnimationData.AnimationType.Move, positionFrom = from, positionTo = to } };
			return animation;
		}

		/// <summary>Four wheels with models for a car built without them (the ghost records two wheel models).</summary>
		static void RewindCarWheels(Transform car)
		{
			Axles axles = car.GetComponent<Axles>();
			if (axles == null || axles.NumberOfAllWheels() > 0)
			{
				return;
			}
			axles.frontAxle.leftWheel = RewindWheel(car, "WheelFL", new Vector3(-0.8f, -0.4f, 1.4f));
			axles.frontAxle.rightWheel = RewindWheel(car, "WheelFR", new Vector3(0.8f, -0.4f, 1.4f));
			axles.rearAxle.leftWheel = RewindWheel(car, "WheelRL", new Vector3(-0.8f, -0.4f, -1.4f));
			axles.rearAxle.rightWheel = RewindWheel(car, "WheelRR", new Vector3(0.8f, -0.4f, -1.4f));
		}

		static Wheel RewindWheel(Transform car, string name, Vector3 position)
		{
			GameObject wheel = Make(name, car, position);
			Make(name + "Model", wheel.transform);
			return wheel.AddComponent<Wheel>();
		}
	}
}
