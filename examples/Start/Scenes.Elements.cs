using ParkingGame.Gameplay;
using ParkingGame.Pickups.Coins;
using ParkingGame.Waypoints;
using UnityEngine;

namespace Start
{
	public static partial class Scenes
	{
		/// <summary>
		/// Level elements on the car's path (it starts at the origin facing +z, the level's parking place is at
		/// z 20): two labeled waypoints to drive through in order, at z 5 and in the parking place (made again on
		/// each level load, since loading a level clears the level elements; targets on the radar, their labels
		/// turned to the camera), with the monitor that lets the round finish only when both are visited; a coin
		/// (z 10, its sprite turned as the camera) and the coin count; the comfort score; the message
		/// display and the end-zone trigger (z 15) whose warning it shows on entering.
		/// </summary>
		static void GameElements(Transform root)
		{
			Make("WaypointManager", root).AddComponent<WaypointManager>();
			Make("WaypointFinishMonitor", root).AddComponent<WaypointFinishMonitor>();
			Make("ComfortPoints", root).AddComponent<ComfortPoints>();

			GameObject comfort = Make("Comfort", root);
			comfort.AddComponent<ComfortBar>().scores = comfort.AddComponent<exSpriteFont>();

			GameObject coin = Make("Coin", root, new Vector3(0f, 0.5f, 10f));
			coin.AddComponent<BoxCollider>().isTrigger = true;
			coin.GetComponent<BoxCollider>().size = new Vector3(3f, 2f, 2f);
			coin.AddComponent<PersistentCoin>();
			Make("CoinSprite", coin.transform).AddComponent<exSprite>().gameObject.AddComponent<RotateAsCamera>();

			GameObject coins = Make("Coins", root);
			coins.AddComponent<exSpriteFont>();
			coins.AddComponent<Label>();
			coins.AddComponent<DisplayItemCount>();
			coins.AddComponent<CollectedCoinsDisplay>();

			GameObject messages = Make("Messages", root);
			MessageDisplayManager display = messages.AddComponent<MessageDisplayManager>();
			GameObject message = Make("Message", messages.transform);
			MessageLabel label = message.AddComponent<MessageLabel>();
			label.font = message.AddComponent<exSpriteFont>();
			display.label = label;

			GameObject warning = Make("EndZoneWarning", root, new Vector3(0f, 0.5f, 15f));
			warning.AddComponent<BoxCollider>().isTrigger = true;
			warning.GetComponent<BoxCollider>().size = new Vector3(6f, 2f, 2f);
			warning.AddComponent<EndGameWarningTrigger>();

			GameManager.InstanceInit += WaypointsOnLevelLoad;
		}

		static void WaypointsOnLevelLoad()
		{
			GameManager.InstanceInit -= WaypointsOnLevelLoad;
			GameManager.Instance.LevelLoaded += Waypoints;
		}

		static void Waypoints()
		{
			for (int i = 0; i < 2; i++)
			{
				GameObject point = Make("Waypoint" + (i + 1), null, new Vector3(0f, 0.5f, 5f + 15f * i));
				point.AddComponent<BoxCollider>().isTrigger = true;
				point.GetComponent<BoxCollider>().size = new Vector3(6f, 2f, 2f);
				LabeledWaypoint waypoint = point.AddComponent<LabeledWaypoint>();
				waypoint.groupID = 0;
				waypoint.index = i;
				waypoint.message = (LabeledWaypoint.Message)i;
				waypoint.font = Make("Label", point.transform).AddComponent<exSpriteFont>();
				waypoint.font.gameObject.AddComponent<LookAtCamera>();
				point.AddComponent<MRObjectDetectedOnRadar>().objectType = Radar3DObjectType.TARGET;
			}
			Make("WaypointGroup").AddComponent<WaypointGroup>().ID = 0;
		}
	}
}
