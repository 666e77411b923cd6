using System.IO;
using ParkingGame.Gameplay;
using Settings;
using UnityEngine;

namespace CyroRex
{
	/// <summary>
	/// Records the player's drive as a ghost each round (through GhostRecorder), keeps the saved
	/// ghost in a file, and replays it on ghostBody when PlayGhost is called (by a GhostTrigger).
	/// A GhostLevelElement in the level can name a ghost kept in Resources instead, and a start delay.
	/// </summary>
	public class GhostManager : MonoBehaviour
	{
		public static GhostManager Instance { get; private set; }

		/// <summary>
		/// Start of the saved ghosts' file names under Application.persistentDataPath (Save adds the extension).
		/// </summary>
		public string ghostFileName = "ghost";
		public string ghostFileExtension = ".bin";
		public bool recordGhost = true;

		/// <summary>
		/// The replayed car, and the two wheel models that take the recorded wheel rotations.
		/// </summary>
		public Transform ghostBody;
		public Transform[] ghostWheels;

		private GhostRecorder recorder;
		private GhostRecordsTable playedGhost;
		private float playStartTime;
		private int playIndex;

		private void Awake()
		{
			Instance = this;
		}

		private void Start()
		{
			if (GameManager.Instance != null)
			{
				GameManager.Instance.GameStarted += HandleGameStarted;
				GameManager.Instance.GameFinished += HandleGameFinished;
			}
		}

		private void OnDestroy()
		{
			if (GameManager.Instance != null)
			{
				GameManager.Instance.GameStarted -= HandleGameStarted;
				GameManager.Instance.GameFinished -= HandleGameFinished;
			}
			if (Instance == this)
			{
				Instance = null;
			}
		}

		/// <summary>
		/// Writes a recorded ghost. There is no ghost server, so saveOnServer keeps it locally too.
		/// </summary>
		public void Save(byte[] data, string extension, bool saveOnServer)
		{
			if (data == null)
			{
				return;
			}
			ghostFileExtension = extension;
			File.WriteAllBytes(GhostFilePath(), data);
		}

		/// <summary>
		/// Starts replaying the ghost from its first record; nothing happens when there is none.
		/// </summary>
		public void PlayGhost()
		{
			float delay = 0f;
			byte[] data = null;
			GhostLevelElement element = FindObjectOfType<GhostLevelElement>();
			if (element != null)
			{
				delay = element.delayStart;
			}
			if (element != null && element.loadGhostFileFromResources)
			{
				TextAsset asset = Resources.Load<TextAsset>(element.ghostAssetToLoad);
				if (asset != null)
				{
					data = asset.bytes;
				}
			}
			else if (File.Exists(GhostFilePath()))
			{
				data = File.ReadAllBytes(GhostFilePath());
			}
			GhostRecordsTable ghost = data != null ? Serializer.Deserialize<GhostRecordsTable>(data) : null;
			if (ghost == null || ghost.Count == 0 || ghostBody == null)
			{
				return;
			}
			playedGhost = ghost;
			playIndex = 0;
			playStartTime = Time.time + delay;
			ghostBody.gameObject.SetActive(true);
			SetGhostPose(ghost.Data[0], ghost.Data[0], 0f);
		}

		/// <summary>
		/// A ghost per level: the file is named after the loaded level's mode, name and vehicle, as the
		/// level's ghost data is kept (GhostDataHelper).
		/// </summary>
		private string GhostFilePath()
		{
			LevelSelection level = GameSettings.Instance.loadedLevelSettings;
			string name = ghostFileName + "_" + level.GameMode + "_" + level.LevelName + "_" + level.VehicleType;
			return Path.Combine(Application.persistentDataPath, name + ghostFileExtension);
		}

		/// <summary>
		/// Moves the ghost along its records by the time played, blending between two records.
		/// </summary>
		private void Update()
		{
			if (playedGhost == null || Time.time < playStartTime)
			{
				return;
			}
			GhostRecord[] records = playedGhost.Data;
			float ghostTime = records[0].FrameTime + Time.time - playStartTime;
			while (playIndex + 1 < playedGhost.Count && records[playIndex + 1].FrameTime <= ghostTime)
			{
				playIndex++;
			}
			if (playIndex + 1 >= playedGhost.Count)
			{
				SetGhostPose(records[playIndex], records[playIndex], 0f);
				playedGhost = null;
				return;
			}
			GhostRecord record = records[playIndex];
			GhostRecord recordNext = records[playIndex + 1];
			float span = recordNext.FrameTime - record.FrameTime;
			SetGhostPose(record, recordNext, span > 0f ? (ghostTime - record.FrameTime) / span : 0f);
		}

		private void SetGhostPose(GhostRecord record, GhostRecord recordNext, float progress)
		{
			ghostBody.position = Vector3.Lerp(
				new Vector3(record.BodyPosition_x, record.BodyPosition_y, record.BodyPosition_z),
				new Vector3(recordNext.BodyPosition_x, recordNext.BodyPosition_y, recordNext.BodyPosition_z), progress);
			ghostBody.rotation = Quaternion.Lerp(
				new Quaternion(record.BodyRotation_x, record.BodyRotation_y, record.BodyRotation_z, record.BodyRotation_w),
				new Quaternion(recordNext.BodyRotation_x, recordNext.BodyRotation_y, recordNext.BodyRotation_z, recordNext.BodyRotation_w), progress);
			for (int i = 0; ghostWheels != null && i < ghostWheels.Length && i < record.WheelsRotations_x.Length; i++)
			{
				ghostWheels[i].localRotation = new Quaternion(record.WheelsRotations_x[i], record.WheelsRotations_y[i], record.WheelsRotations_z[i], record.WheelsRotations_w[i]);
			}
		}

		/// <summary>
		/// Each round records a fresh ghost, unless the level's GhostLevelElement says not to; the recorder needs the
		/// loaded vehicle, so it is made here.
		/// </summary>
		private void HandleGameStarted()
		{
			GhostLevelElement element = FindObjectOfType<GhostLevelElement>();
			if (!recordGhost || (element != null && !element.recordGhostData) || GameManager.Instance.Vehicle == null)
			{
				return;
			}
			if (recorder != null)
			{
				DestroyImmediate(recorder);
			}
			recorder = gameObject.AddComponent<GhostRecorder>();
			recorder.Record();
		}

		private void HandleGameFinished()
		{
			if (recorder != null && GameManager.Instance.GameResult == GameResult.Finished)
			{
				recorder.Save();
			}
		}
	}
}
