using UnityEngine;
using ParkingGame.Story;

namespace ParkingGame.Gameplay
{
	/// <summary>
	/// Opens the mission description menu with the level paused when a story level is loaded; closing
	/// it (CloseMenuMissionDescription, which also resumes the level) starts the level's start dialog.
	/// </summary>
	public class StoryMissionDecription : MonoBehaviour
	{
		private static StoryMissionDecription instance;

		public string menuName = "MissionDescription";

		public static StoryMissionDecription Instance
		{
			get
			{
				if (instance == null)
				{
					instance = FindObjectOfType(typeof(StoryMissionDecription)) as StoryMissionDecription;
				}
				return instance;
			}
		}

		private void Awake()
		{
			// Before GameManager's Start, which loads the first level.
			GameManager.Instance.LevelLoaded += HandleLevelLoaded;
		}

		private void OnDestroy()
		{
			if (GameManager.Instance != null)
			{
				GameManager.Instance.LevelLoaded -= HandleLevelLoaded;
			}
			if (instance == this)
			{
				instance = null;
			}
		}

		private void HandleLevelLoaded()
		{
			if (FindObjectOfType<StoryLevelElement>() != null)
			{
				MenuManager.Instance.OpenMenu(menuName);
				GameManager.Instance.PauseLevel(true);
			}
		}

		public void OnMissionDescriptionClosed()
		{
			StoryLevelElement story = FindObjectOfType<StoryLevelElement>();
			if (story != null)
			{
				StoryManager.Instance.StartDialog(story.storyStartData);
			}
		}
	}
}
