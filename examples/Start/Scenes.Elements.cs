using ParkingGame.Gameplay;
using ParkingGame.Pickups.Coins;
using ParkingGame.Waypoints;
using UnityEngine;

namespace Start
{
	public static partial class Scenes
	{
		/// <summary>
		/// What the level elements report to, in the game scene (the elements themselves - waypoints, coins, the end-zone
		/// warning - come from the level file, see Scenes.Levels.cs): the waypoint manager and the monitor that lets the
		/// round finish only when a level's waypoints are all visited; the comfort score; the coin count; the message display.
		/// </summary>
		static void GameElements(Transform root)
		{
			Make("WaypointManager", root).AddComponent<WaypointManager>();
			Make("WaypointFinishMonitor", root).AddComponent<WaypointFinishMonitor>();
			GameObject comfortPoints = Make("ComfortPoints", root);
			comfortPoints.AddComponent<ComfortPoints>();
			// Recorded while the round is (see GameRewind).
			if (GameObject.Find("GameStateRecorder") != null) comfortPoints.AddComponent<GameStateRecording.ComfortStateRecorder>();

			GameObject comfort = Make("Comfort", root);
			comfort.AddComponent<ComfortBar>().scores = comfort.AddComponent<exSpriteFont>();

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
		}
	}
}
