/*
 * Drives the game scene through the test host to check rewind and ghosts. GameStateRecorder keeps
 * a rolling span of round time. The rewind panel pauses the game and sets the car back to the time
 * chosen, and resuming discards what came after. A crash offers an on-demand rewind, and a
 * finished drive is saved as a ghost that plays back on a restart. Drive logs the car's position
 * at each recorded time, and PositionAt looks up the logged position nearest a time, giving the
 * truth that a rewind is checked against.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CyroRex;
using ParkingGame.Gameplay;
using UnityEngine;
using Xunit;

namespace ParkingGame.Tests
{
	/// <summary>Rewind and ghosts in the start's game scene: recording the round, rewinding it with the slider and resuming, the recorders, and the ghost of a drive.</summary>
	public class RewindTests : HostTest
	{
		static void LoadGame()
		{
			Start.Scenes.Register();
			Host.LoadScene(UnitySceneManager.GameSceneName);
			Host.RunFrames(2);
			// The round's start countdown.
			Host.RunSeconds(4.5f);
		}

		/// <summary>Drives forward for frames, logging the car's position at each recorded time.</summary>
		static void Drive(int frames, List<KeyValuePair<float, Vector3>> log)
		{
			// The key stays held across all frames; each log entry pairs recordingEndTime after a
			// frame with the car's position then.
			Host.SetKey(KeyCode.UpArrow, true);
			for (int i = 0; i < frames; i++)
			{
				Host.RunFrames(1);
				log.Add(new KeyValuePair<float, Vector3>(GameStateRecorder.Instance.recordingEndTime, GameManager.Instance.Vehicle.transform.position));
			}
			Host.SetKey(KeyCode.UpArrow, false);
		}

		static GameObject PlayButton()
		{
			// GameObject.Find skips inactive objects and the play button starts hidden, so it is
			// reached as a child of the panel through transform.Find.
			return GameObject.Find("RewindPanel").transform.Find("RewindPlayButton").gameObject;
		}

		static Vector3 PositionAt(List<KeyValuePair<float, Vector3>> log, float time)
		{
			// Picks the entry nearest in time; OrderBy is stable, so on a tie the earlier logged
			// entry wins. For example, times 1.00 and 1.02 asked for 1.015 give the 1.02 position.
			return log.OrderBy(entry => Mathf.Abs(entry.Key - time)).First().Value;
		}

		[Fact]
		public void RewindingWithTheSliderPutsTheCarBackAndPlayGoesOnFromThere()
		{
			LoadGame();
			GameStateRecorder recorder = GameStateRecorder.Instance;
			Transform car = GameManager.Instance.Vehicle.transform;
			List<KeyValuePair<float, Vector3>> log = new List<KeyValuePair<float, Vector3>>();
			Drive(150, log);
			Assert.Equal(GameState.Playing, GameManager.Instance.GameState);
			float end = recorder.recordingEndTime;
			Vector3 before = car.position;
			Assert.True(end > 2f);
			Assert.False(PlayButton().activeSelf);

			// The tap pauses the game, enters Rewinding and removes the RewindButton.
			Tap("RewindButton");
			Assert.Equal(GameStateRecorder.RecorderState.Rewinding, recorder.State);
			Assert.True(GameManager.Instance.IsPaused);
			Assert.True(GameObject.Find("RewindButton") == null);
			Host.RunFrames(30);
			// After 30 frames the panel has slid to y 2.5.
			Assert.Equal(2.5f, GameObject.Find("RewindPanel").transform.localPosition.y, 2);

			// The slider's middle is the middle of the recorded span.
			float time = -1f;
			recorder.TimeSet += t => time = t;
			Tap("RewindSlider");
			// For a span from 0 to 3 the middle is 1.5; precision 0 compares rounded to whole
			// seconds.
			Assert.Equal(recorder.recordingStartTime + (recorder.recordingEndTime - recorder.recordingStartTime) * 0.5f, time, 0);
			Vector3 expected = PositionAt(log, time);
			Assert.True(Vector3.Distance(expected, car.position) < 0.3f, expected + " vs " + car.position);
			Assert.True(before.z - car.position.z > 3f);
			Assert.True(PlayButton().activeSelf);

			Tap("RewindPlayButton");
			Assert.Equal(GameStateRecorder.RecorderState.Idle, recorder.State);
			Assert.False(GameManager.Instance.IsPaused);
			// Recording went on from the time set.
			Assert.InRange(recorder.recordingEndTime, time, time + 0.1f);
			Vector3 resumed = car.position;
			Drive(10, log);
			Assert.True(car.position.z > resumed.z);
			// The car moves forward again but stays behind where it was before the rewind.
			Assert.True(car.position.z < before.z);
		}

		[Fact]
		public void TheCloseButtonGoesBackToTheNewestTimeAndACrashOffersTheRewind()
		{
			LoadGame();
			GameStateRecorder recorder = GameStateRecorder.Instance;
			Transform car = GameManager.Instance.Vehicle.transform;
			Drive(100, new List<KeyValuePair<float, Vector3>>());
			Dictionary<GameStateRecorder.RecorderState, Vector3> positions = new Dictionary<GameStateRecorder.RecorderState, Vector3>();
			// Stores the car's position at each state change, keeping the last one per state.
			recorder.StateChanged += state => positions[state] = car.position;

			Tap("RewindButton");
			float end = recorder.recordingEndTime;
			recorder.SetTime(0f);
			Assert.True(car.position.z < 0.5f);
			// The panel slides in from above the view; the X is tapped once it is there.
			Host.RunFrames(30);
			Tap("RewindCloseButton");
			Assert.Equal(GameStateRecorder.RecorderState.Idle, recorder.State);
			// The X returns to the newest time: the car is where it was when the rewind began.
			Assert.True(Vector3.Distance(positions[GameStateRecorder.RecorderState.Rewinding], positions[GameStateRecorder.RecorderState.Idle]) < 0.01f);
			Assert.InRange(recorder.recordingEndTime, end, end + 0.1f);

			bool offered = false;
			recorder.RewindOnDemandStateChanged += state => offered = state;
			GameObject wall = new GameObject("Wall");
			wall.transform.position = car.position + car.forward * 2.5f;
			// A 6 by 3 box 2.5 units ahead of the car is hit within three frames.
			wall.AddComponent<BoxCollider>().size = new Vector3(6f, 3f, 0.5f);
			Host.RunFrames(3);
			Assert.True(offered);
			Host.RunFrames(30);
			// After 30 frames the on-demand button has slid to x 6.
			Assert.Equal(6f, GameObject.Find("RewindOnDemandButton").transform.localPosition.x, 1);
			Tap("RewindOnDemandButton");
			Assert.False(offered);
			Assert.Equal(GameStateRecorder.RecorderState.Rewinding, recorder.State);
		}

		[Fact]
		public void AMovingObjectRecorderRestoresItsPathAndKeepsOnlyTheBufferLength()
		{
			LoadGame();
			GameStateRecorder recorder = GameStateRecorder.Instance;
			GameObject mover = new GameObject("Mover");
			mover.AddComponent<MovingObjectStateRecorder>();
			Host.RunFrames(2);
			Host.SetKey(KeyCode.UpArrow, true);
			Host.RunFrames(5);
			// The object moves 1 unit a second of round time, so its x is the time it was recorded at.
			for (int i = 0; i < 700; i++)
			{
				// x is set to the recording time each frame, so a restored x shows which time's
				// record was applied.
				mover.transform.position = new Vector3(recorder.recordingEndTime, 0f, 0f);
				Host.RunFrames(1);
			}
			Host.SetKey(KeyCode.UpArrow, false);
			float end = recorder.recordingEndTime;
			Assert.True(end > 13f);
			// After 700 frames more than 13 s are recorded, and the start trails the end by
			// exactly bufferLengthSeconds.
			Assert.Equal(end - recorder.bufferLengthSeconds, recorder.recordingStartTime, 3);

			recorder.StartRewind();
			recorder.SetTime(end - 3.05f);
			Assert.Equal(end - 3.05f, mover.transform.position.x, 1);
			// Times before the buffer are held at its oldest record.
			recorder.SetTime(0f);
			// A time before the buffer is held at its oldest record, about end minus the buffer
			// length.
			Assert.True(mover.transform.position.x > end - recorder.bufferLengthSeconds - 0.5f);
			recorder.SetTime(end - 5f);
			recorder.StopRewind(GameStateRecorder.StopRewindMethod.ContinueFromSetTime);
			Assert.Equal(end - 5f, recorder.recordingEndTime, 3);

			// What was recorded after the resume time is gone.
			recorder.StartRewind();
			// Moving the object far away proves the next SetTime writes a recorded position.
			mover.transform.position = new Vector3(-100f, 0f, 0f);
			recorder.SetTime(end - 5.5f);
			Assert.Equal(end - 5.5f, mover.transform.position.x, 1);
		}

		[Fact]
		public void AFinishedDriveIsSavedAsAGhostThatTheGhostTriggerPlaysBack()
		{
			LoadGame();
			float parkedZ = 0f;
			// Captures the car's z when the round finishes, to compare with the ghost's last
			// record.
			GameManager.Instance.GameFinished += () => parkedZ = GameManager.Instance.Vehicle.transform.position.z;
			DriveTo(19.5f);
			Assert.Equal(GameState.EndGameScreen, GameManager.Instance.GameState);
			Assert.Equal(GameResult.Finished, GameManager.Instance.GameResult);
			string file = Path.Combine(Application.persistentDataPath, "ghost_Career_level1_Car.bin");
			Assert.True(File.Exists(file));
			// The saved bytes decode into more than 20 records, the last at the parked z.
			GhostRecordsTable table = Serializer.Deserialize<GhostRecordsTable>(File.ReadAllBytes(file));
			Assert.True(table.Count > 20);
			Assert.Equal(parkedZ, table.Data[table.Count - 1].BodyPosition_z, 1);

			GameManager.Instance.RestartLevel();
			Host.RunFrames(2);
			Host.RunSeconds(4.5f);
			GameObject ghost = GameObject.Find("GhostManager").GetComponent<GhostManager>().ghostBody.gameObject;
			Assert.False(ghost.activeSelf);
			Host.SetKey(KeyCode.UpArrow, true);
			Host.RunFrames(60);
			Host.SetKey(KeyCode.UpArrow, false);
			// The ghost stays hidden after the restart until the car has driven 60 frames.
			Assert.True(ghost.activeSelf);
			float z = ghost.transform.position.z;
			Host.RunSeconds(3f);
			Assert.True(ghost.transform.position.z > z + 3f);
			Host.RunSeconds(20f);
			// After 20 more seconds the ghost has reached the parked z.
			Assert.Equal(parkedZ, ghost.transform.position.z, 1);
		}
	}
}
