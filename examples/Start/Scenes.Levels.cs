using System.Collections.Generic;
using System.Linq;
using ParkingGame.Cameras;
using ParkingGame.Gameplay;
using ParkingGame.Levels;
using ParkingGame.Levels.Mines;
using ParkingGame.Pickups.Coins;
using ParkingGame.Story;
using ParkingGame.Traffic_v2;
using ParkingGame.Waypoints;
using UnityEngine;

namespace Start
{
	public static partial class Scenes
	{
		/// <summary>
		/// The prefabs under Resources that the level files name (GameManager.CreateElements loads each element by its path,
		/// src/Resources/Levels/*/level*.xml): each is built once, as Unity's prefab asset, with its components and children.
		/// </summary>
		static void RegisterPrefabs()
		{
			Host.RegisterPrefab("LevelElements/Cone", Cone);
			Host.RegisterPrefab("LevelElements/FallingCone", FallingCone);
			Host.RegisterPrefab("LevelElements/Barrier", Barrier);
			Host.RegisterPrefab("LevelElements/Mine", mine => { Trigger(mine, new Vector3(2f, 1f, 2f)); mine.AddComponent<Mine>(); });
			Host.RegisterPrefab("LevelElements/Bridge", Bridge);
			Host.RegisterPrefab("LevelElements/Fireworks", Fireworks);
			Host.RegisterPrefab("LevelElements/Gate", Gate);
			Host.RegisterPrefab("LevelElements/Tutorial", t => { Trigger(t, new Vector3(6f, 2f, 1f)); t.AddComponent<TutorialTrigger>(); });
			Host.RegisterPrefab("LevelElements/TrafficGroupTrigger", t => { Trigger(t, new Vector3(6f, 2f, 1f)); t.AddComponent<TrafficGroupTrigger>(); });
			Host.RegisterPrefab("LevelElements/Trials_ActionCamInTrigger", ActionCamTrigger);
			Host.RegisterPrefab("LevelElements/Trials_ActionCamOutTrigger", ActionCamTrigger);
			Host.RegisterPrefab("LevelElements/NoEntrySign", NoEntrySign);
			Host.RegisterPrefab("LevelElements/Coin", Coin);
			Host.RegisterPrefab("LevelElements/EndZoneWarning", w => { Trigger(w, new Vector3(6f, 2f, 2f)); w.AddComponent<EndGameWarningTrigger>(); });
			Host.RegisterPrefab("LevelElements/WaypointGroup", group => group.AddComponent<WaypointGroup>());
			Host.RegisterPrefab("LevelElements/LabeledWaypoint", point => Waypoint(point, "WaypointVisuals/Column"));
			Host.RegisterPrefab("LevelElements/BuoyWaypoint", point => Waypoint(point, "WaypointVisuals/Buoy"));
			Host.RegisterPrefab("LevelElements/LetterWaypoint", point => Waypoint(point, "WaypointVisuals/Letter"));
			Host.RegisterPrefab("WaypointVisuals/Column", v => WaypointVisual(v.AddComponent<ParticleWaypointVisualColumn>().renderers = new Renderer[1], v));
			Host.RegisterPrefab("WaypointVisuals/Buoy", v => WaypointVisual(v.AddComponent<ParticleWaypointVisualBuoy>().renderers = new Renderer[1], v));
			Host.RegisterPrefab("WaypointVisuals/Letter", v => WaypointVisual(v.AddComponent<ParticleWaypointVisualLetter>().renderers = new Renderer[1], v));
			Host.RegisterPrefab("LevelElements/Story", story => story.AddComponent<StoryLevelElement>());
			// The ghost's trigger sits above the ground, where only the car's GhostSensor meets it (GameRewind).
			Host.RegisterPrefab("LevelElements/GhostTrigger", t => { Trigger(t, new Vector3(6f, 1f, 1f)).center = new Vector3(0f, 6f, 0f); t.AddComponent<CyroRex.GhostTrigger>(); });
			Host.RegisterPrefab("LevelElements/GhostLevelElement", ghost => ghost.AddComponent<CyroRex.GhostLevelElement>());
		}

		/// <summary>
		/// What the levels' elements need in the game scene (build it after GameFlow, whose GameMenus get the windows): the
		/// MineManager; the story's StoryManager with its two texts (StoryName, StoryLine) and StorySkipButton (shown while a line plays), the
		/// StoryMissionDecription and its MissionDescription window (closed by MissionCloseButton, which starts the story);
		/// the Tutorial_0 window that a tutorial trigger opens (TutorialCloseButton resumes after the countdown).
		/// </summary>
		static void GameLevels(Transform root)
		{
			Make("MineManager", root).AddComponent<MineManager>();
			LevelReadouts(root);

			GameObject story = Make("Story", root, new Vector3(0f, 1.5f, -5f));
			StoryManager manager = story.AddComponent<StoryManager>();
			manager.characterNameFont = Make("StoryName", story.transform, new Vector3(-3f, 0f, 0f)).AddComponent<exSpriteFont>();
			manager.lineFont = Make("StoryLine", story.transform).AddComponent<exSpriteFont>();
			manager.skipButton = FlowButton(story.transform, "StorySkipButton", 0f, 6f);
			manager.skipButton.AddComponent<StorySkipButtonCommand>();
			Make("StoryMission", root).AddComponent<StoryMissionDecription>();

			Transform menus = GameObject.Find("GameMenus").transform;
			GameObject mission = Make("MissionDescription", menus);
			mission.AddComponent<MenuWindow>();
			FlowButton(mission.transform, "MissionCloseButton", 0f).AddComponent<CloseMenuMissionDescription>().menuName = "MissionDescription";
			GameObject tutorial = Make("Tutorial_0", menus);
			tutorial.AddComponent<MenuWindow>();
			tutorial.AddComponent<GameplayPausingMenu>();
			FlowButton(tutorial.transform, "TutorialCloseButton", 0f).AddComponent<CloseMenuCommand>().menuName = "Tutorial_0";
		}

		/// <summary>A craft's body collider two levels down, as in its prefab (level triggers look two parents up from it).</summary>
		static void NestBodyCollider()
		{
			Vehicle vehicle = Object.FindObjectOfType<Vehicle>();
			BoxCollider box = vehicle != null ? vehicle.GetComponent<BoxCollider>() : null;
			if (box == null) return;
			GameObject body = Make("Body", Make("Colliders", vehicle.transform).transform);
			body.layer = vehicle.gameObject.layer;
			BoxCollider nested = body.AddComponent<BoxCollider>();
			nested.center = box.center;
			nested.size = box.size;
			Object.DestroyImmediate(box);
		}

		/// <summary>The start's readouts of the level's elements: which there are, and the states the elements change.</summary>
		static void LevelReadouts(Transform root)
		{
			Readout.Add(root, "LevelElements", () => string.Join(", ", LevelElementManager.Instance.Elements.Where(e => e != null)
				.GroupBy(e => e.name).Select(g => g.Key + (g.Count() > 1 ? " x" + g.Count() : ""))));
			Readout.Add(root, "ElementStates", () =>
			{
				List<string> states = new List<string>();
				foreach (Animation a in Object.FindObjectsOfType<Animation>().Where(a => a.GetComponentInParent<LevelElement>() != null))
					states.Add(a.name + " " + string.Join("+", a.Cast<AnimationState>().Where(st => a.IsPlaying(st.name)).Select(st => st.name).DefaultIfEmpty("still")));
				foreach (ParticleSystem p in Object.FindObjectsOfType<ParticleSystem>().Where(p => p.GetComponentInParent<LevelElement>() != null)) states.Add(p.name + (p.isPlaying ? " playing" : " off"));
				foreach (TrafficGroupTrigger t in Object.FindObjectsOfType<TrafficGroupTrigger>()) states.Add("traffic group " + t.trafficGroupID + (t.wasVisited ? " started" : " waiting"));
				foreach (PersistentCoin c in LevelElementManager.Instance.Elements.Where(e => e != null).Select(e => e.GetComponent<PersistentCoin>()).Where(c => c != null))
					states.Add(c.PickedUp ? "coin taken" : "coin to take");
				foreach (Mine m in Object.FindObjectsOfType<Mine>()) states.Add(m.CanApplyForce ? "mine armed" : "mine went off");
				if (ActionCameraController.Instance != null) states.Add("action camera " + (ActionCameraController.Instance.cam.enabled ? "on" : "off"));
				states.Add("penalty " + GameManager.Instance.PenaltyTime + " s; menu " + (MenuManager.Instance.CurrentMenu != null ? MenuManager.Instance.CurrentMenu.name : "none") + (GameManager.Instance.IsPaused ? ", paused" : ""));
				return string.Join("; ", states);
			});
		}

		static BoxCollider Trigger(GameObject go, Vector3 size)
		{
			BoxCollider box = go.AddComponent<BoxCollider>();
			box.isTrigger = true;
			box.center = new Vector3(0f, 0.5f, 0f);
			box.size = size;
			return box;
		}

		/// <summary>A traffic cone: a solid collider the car crashes into, with its time penalty.</summary>
		static void Cone(GameObject cone)
		{
			ConeCollider(cone);
			cone.AddComponent<Obstacle>().collisionPenalty = 5f;
		}

		static void ConeCollider(GameObject cone)
		{
			BoxCollider box = cone.AddComponent<BoxCollider>();
			box.center = new Vector3(0f, 0.5f, 0f);
			box.size = new Vector3(0.5f, 1f, 0.5f);
		}

		/// <summary>A cone that falls forward or backward when hit (its Animation's two clips).</summary>
		static void FallingCone(GameObject cone)
		{
			ConeCollider(cone);
			Animation animation = cone.AddComponent<Animation>();
			animation.playAutomatically = false;
			foreach (string clip in new[] { "fallForward", "fallBackward" })
				animation.AddClip(new AnimationClip { name = clip, length = 0.5f }, clip);
			cone.AddComponent<AnimatedObstacle>().collisionPenalty = 5f;
		}

		/// <summary>A barrier of two poles and a bar, whose pieces' places the level file keeps.</summary>
		static void Barrier(GameObject barrier)
		{
			string[] parts = { "PoleLeft", "PoleRight", "Bar" };
			Transform[] children = new Transform[parts.Length];
			for (int i = 0; i < parts.Length; i++)
			{
				children[i] = Make(parts[i], barrier.transform).transform;
				children[i].gameObject.AddComponent<BoxCollider>().size = i < 2 ? new Vector3(0.3f, 1.5f, 0.3f) : new Vector3(3f, 0.2f, 0.2f);
			}
			barrier.AddComponent<ObstacleWithChild>().childTransforms = children;
		}

		/// <summary>A bridge under a crane (DzwigAnim, with its idle, down and up clips) that lowers while a car is under it.</summary>
		static void Bridge(GameObject bridge)
		{
			Trigger(bridge, new Vector3(6f, 2f, 4f));
			bridge.AddComponent<BridgeTrigger>();
			Animation crane = Make("DzwigAnim", bridge.transform, new Vector3(4f, 3f, 0f)).AddComponent<Animation>();
			crane.AddClip(new AnimationClip { name = "idle", length = 2f, wrapMode = WrapMode.Loop }, "idle");
			crane.AddClip(new AnimationClip { name = "down", length = 1f }, "down");
			crane.AddClip(new AnimationClip { name = "up", length = 1f }, "up");
		}

		/// <summary>Fireworks over the parking place: two particle systems under the animation root and a sound for the first entry.</summary>
		static void Fireworks(GameObject fireworks)
		{
			Trigger(fireworks, new Vector3(4f, 2f, 6f));
			FireworksTrigger trigger = fireworks.AddComponent<FireworksTrigger>();
			trigger.rootAnim = Make("FireworksRoot", fireworks.transform).transform;
			trigger.fireworksAnim1 = Make("Fireworks1", trigger.rootAnim).AddComponent<ParticleSystem>();
			trigger.fireworksAnim2 = Make("Fireworks2", trigger.rootAnim).AddComponent<ParticleSystem>();
			trigger.fireworksSounds = new[] { new AudioClip { name = "Bang", length = 1f }, new AudioClip { name = "Whoosh", length = 1f } };
			fireworks.AddComponent<AudioSource>();
		}

		/// <summary>A gate whose bar opens as a car comes in (UniversalTrigger sends its bar AnimationStart) and closes after.</summary>
		static void Gate(GameObject gate)
		{
			Trigger(gate, new Vector3(6f, 2f, 4f));
			GameObject bar = Make("GateBar", gate.transform, new Vector3(0f, 1f, 2f));
			Animation animation = bar.AddComponent<Animation>();
			animation.playAutomatically = false;
			animation.AddClip(new AnimationClip { name = "open", length = 1f }, "open");
			animation.AddClip(new AnimationClip { name = "close", length = 1f }, "close");
			bar.AddComponent<TriggeredAnimation>();
			gate.AddComponent<UniversalTrigger>().AnimObject = bar;
		}

		/// <summary>The action camera's in or out trigger (the object's name tells which); the in trigger's camera places come from the level file.</summary>
		static void ActionCamTrigger(GameObject trigger)
		{
			Trigger(trigger, new Vector3(8f, 2f, 2f));
			trigger.AddComponent<ActionCameraTriggerController>().spawnedCameraPositionObjects = new List<GameObject>();
		}

		/// <summary>A coin to take on the way, its sprite turned as the camera.</summary>
		static void Coin(GameObject coin)
		{
			Trigger(coin, new Vector3(3f, 2f, 2f));
			coin.AddComponent<PersistentCoin>();
			Make("CoinSprite", coin.transform, new Vector3(0f, 0.5f, 0f)).AddComponent<exSprite>().gameObject.AddComponent<RotateAsCamera>();
		}

		/// <summary>A no-entry sign facing +z, its board turning to the camera: its zone (start line) and end line, met by the Vehicle layer.</summary>
		static void NoEntrySign(GameObject sign)
		{
			sign.AddComponent<NoEntrySign>();
			Make("Board", sign.transform, new Vector3(3f, 2f, 0f)).AddComponent<SmartRotateToCamera>();
			int vehicle = 1 << LayerMask.NameToLayer("Vehicle");
			BoxCollider zone = Trigger(Make("Start Line", sign.transform, new Vector3(0f, 0f, 2f)), new Vector3(6f, 2f, 4f));
			zone.gameObject.AddComponent<SignStartLineTrigger>().triggerLayer = vehicle;
			BoxCollider line = Trigger(Make("End Line", sign.transform, new Vector3(0f, 0f, 4.5f)), new Vector3(6f, 2f, 0.5f));
			line.gameObject.AddComponent<SignEndLineTrigger>().triggerLayer = vehicle;
		}

		/// <summary>A labeled waypoint: a trigger gate with its visual (a prefab) and a label that turns to the camera.</summary>
		static void Waypoint(GameObject point, string visual)
		{
			Trigger(point, new Vector3(6f, 2f, 2f)).center = Vector3.zero;
			LabeledWaypoint waypoint = point.AddComponent<LabeledWaypoint>();
			GameObject label = Make("Label", point.transform, new Vector3(0f, 2f, 0f));
			waypoint.font = label.AddComponent<exSpriteFont>();
			label.AddComponent<LookAtCamera>();
			waypoint.waypointVisual = Resources.Load<WaypointVisual>(visual);
			point.AddComponent<MRObjectDetectedOnRadar>().objectType = Radar3DObjectType.TARGET;
		}

		/// <summary>A waypoint's visual: one renderer with its own tinted material (the visual fades it).</summary>
		static void WaypointVisual(Renderer[] renderers, GameObject visual)
		{
			renderers[0] = Make("Particles", visual.transform).AddComponent<MeshRenderer>();
			Material material = new Material(Shader.Find("Particles/Additive"));
			material.SetColor("_TintColor", new Color(0.2f, 0.8f, 1f, 0.8f));
			material.SetColor("_Color", new Color(0.2f, 0.8f, 1f, 0.8f));
			renderers[0].sharedMaterial = material;
		}
	}
}
