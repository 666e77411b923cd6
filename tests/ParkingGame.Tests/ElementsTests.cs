/*
 * Drives the car through the start's game scene and checks how each level element reacts:
 * waypoints counted only in order, a coin that stays picked across reloads, the end-zone warning,
 * the comfort score and a story dialog. Input is fed through the vertical axis by DriveUntil,
 * while other checks call the managers directly. Elements are found through the level's own lists
 * or by their index, because picked coins are inactive.
 */
using ParkingGame.Gameplay;
using ParkingGame.Levels;
using ParkingGame.Pickups.Coins;
using ParkingGame.Story;
using ParkingGame.Waypoints;
using UnityEngine;
using Xunit;

namespace ParkingGame.Tests
{
	/// <summary>
	/// The level elements in the start's game scene: the car drives forward (+z) through two waypoints, a
	/// coin and the end-zone warning trigger.
	/// </summary>
	public class ElementsTests : HostTest
	{
		/// <summary>
		/// Two frames let the level file's elements be created and their managers start.
		/// </summary>
		static void LoadGame()
		{
			Start.Scenes.Register();
			Host.LoadScene(UnitySceneManager.GameSceneName);
			Host.RunFrames(2);
		}

		/// <summary>Drives forward until the condition holds (at most about 20 seconds).</summary>
		static void DriveUntil(System.Func<bool> condition)
		{
			// The axis stays at full throttle until the condition holds or 1000 frames pass, and
			// is released afterwards so the next drive starts from rest.
			Host.SetAxis("Vertical", 1f);
			for (int i = 0; i < 1000 && !condition(); i++)
			{
				Host.RunFrames(1);
			}
			Host.SetAxis("Vertical", 0f);
		}

		[Fact]
		public void DrivingThroughTheWaypointsVisitsThemInOrder()
		{
			LoadGame();
			Waypoint first = FindWaypoint(0);
			Waypoint second = FindWaypoint(1);
			Assert.Same(first, WaypointManager.Instance.ActiveWaypoint);
			Assert.False(WaypointManager.Instance.VisitedAll);

			System.Collections.Generic.List<string> visits = new System.Collections.Generic.List<string>();
			// Each visit records the waypoint's index and whether it counted, so the list shows
			// both order and result.
			WaypointManager.Instance.WaypointVisited += (w, counted) => visits.Add(w.index + ":" + counted);
			DriveUntil(() => WaypointManager.Instance.VisitedAll);

			Assert.Equal(new[] { "0:True", "1:True" }, visits);
			Assert.True(first.Visited && second.Visited);
			// Once all are visited there is no active waypoint left.
			Assert.Null(WaypointManager.Instance.ActiveWaypoint);
		}

		[Fact]
		public void AWaypointEnteredOutOfOrderDoesNotCount()
		{
			LoadGame();
			Waypoint first = FindWaypoint(0);
			Waypoint second = FindWaypoint(1);
			bool? result = null;
			WaypointManager.Instance.WaypointVisited += (w, counted) => result = counted;

			// Entering the second waypoint while the first is still active is reported as not
			// counted and changes nothing.
			WaypointManager.Instance.HandleWaypointEntered(second);

			Assert.False(result);
			Assert.False(second.Visited);
			Assert.Same(first, WaypointManager.Instance.ActiveWaypoint);
		}

		[Fact]
		public void TheSeatbeltBonusIsGrantedAndALevelLoadResetsTheComfortScore()
		{
			LoadGame();
			ComfortPoints comfort = ComfortPoints.Instance;
			comfort.IncreasePoints(ComfortPoints.ComfortPointsType.Seatbelt, 1);
			// One seatbelt point minus three for a sign leaves the score at -2.
			comfort.DecreasePoints(ComfortPoints.ComfortPointsType.Sign, 3f);
			Assert.True(comfort.SeatbeltBonusGranted);
			Assert.Equal(-2f, comfort.currentPoints);

			// Restarting reloads the level, and a frame later both the bonus flag and the score
			// are back at their start values.
			GameManager.Instance.RestartLevel();
			Host.RunFrames(1);

			Assert.False(comfort.SeatbeltBonusGranted);
			Assert.Equal(0f, comfort.currentPoints);
		}

		/// <summary>The level's coin, found even when it is picked (inactive), among the level's elements.</summary>
		static PersistentCoin FindCoin()
		{
			// Inactive objects are skipped by FindObjectsOfType, so a picked coin is found through
			// the element manager's list instead.
			return System.Linq.Enumerable.First(LevelElementManager.Instance.Elements, e => e.GetComponent<PersistentCoin>() != null).GetComponent<PersistentCoin>();
		}

		/// <summary>The level file's waypoint with that index in its group.</summary>
		static Waypoint FindWaypoint(int index)
		{
			return System.Linq.Enumerable.First(Object.FindObjectsOfType<Waypoint>(), w => w.index == index);
		}

		[Fact]
		public void ACoinIsCountedOnceAndStaysPickedAfterTheSceneIsLoadedAgain()
		{
			LoadGame();
			PersistentCoin coin = FindCoin();
			int before = PickupCoinManager.Instance.CurrentlyCollectedCoinsCount;
			DriveUntil(() => coin.PickedUp);
			Assert.Equal(before + 1, PickupCoinManager.Instance.CurrentlyCollectedCoinsCount);
			Assert.False(coin.gameObject.activeSelf);
			int collected = PickupCoinManager.Instance.CurrentlyCollectedCoinsCount;

			LoadGame();
			PersistentCoin again = FindCoin();
			// Reloading makes a new coin object, which still reports picked and stays inactive.
			Assert.NotSame(coin, again);
			Assert.True(again.PickedUp);
			Assert.False(again.gameObject.activeSelf);
			DriveUntil(() => WaypointManager.Instance.VisitedAll);
			// Driving the whole route again adds nothing, so the coin counts only once.
			Assert.Equal(collected, PickupCoinManager.Instance.CurrentlyCollectedCoinsCount);
		}

		[Fact]
		public void EnteringTheWarningTriggerShowsItsMessage()
		{
			LoadGame();
			DriveUntil(() => FindShownMessage() != null);
			Assert.Equal(MiscTexts.levelEndZoneWarning, FindShownMessage());
		}

		static string FindShownMessage()
		{
			foreach (MessageLabel label in Object.FindObjectsOfType<MessageLabel>())
			{
				// A label counts as shown only while its font is enabled; the first one found
				// gives the message.
				if (label.font.enabled) return label.font.text;
			}
			return null;
		}

		[Fact]
		public void AStoryDialogPlaysItsLinesAndCanBeSkipped()
		{
			LoadGame();
			GameObject go = new GameObject("Story");
			StoryManager story = go.AddComponent<StoryManager>();
			story.characterNameFont = new GameObject("Name").AddComponent<exSpriteFont>();
			story.lineFont = new GameObject("Line").AddComponent<exSpriteFont>();
			// Each line is shown for 0.1 s, so 0.15 s later the second line is showing.
			story.lineDuration = 0.1f;
			Host.RunFrames(1);
			StoryLevelElement.StoryData data = new StoryLevelElement.StoryData
			{
				dialogText = new[]
				{
					new StoryLevelElement.LineData { characterName = "Boss", lines = new[] { "Park it.", "Fast." } },
				}
			};

			// The first speaker and line show at once, with no frame needed.
			story.StartDialog(data);
			Assert.Equal("Boss", story.characterNameFont.text);
			Assert.Equal("Park it.", story.lineFont.text);
			Host.RunSeconds(0.15f);
			Assert.Equal("Fast.", story.lineFont.text);

			// Skipping ends the dialog straight away and hides the line text.
			story.SkipDialog();
			Assert.False(story.IsDialogPlaying);
			Assert.False(story.lineFont.enabled);
		}
	}
}
