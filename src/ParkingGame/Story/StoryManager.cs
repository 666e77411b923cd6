using UnityEngine;
using ParkingGame.Gameplay;

namespace ParkingGame.Story
{
	/// <summary>
	/// Scene singleton that plays the story dialogs of the level's StoryLevelElement: the start dialog
	/// when the mission description is closed, the end dialog when the round finishes. Each line shows
	/// the speaker and the text for lineDuration seconds; SkipDialog ends the dialog at once.
	/// </summary>
	public class StoryManager : MonoBehaviour
	{
		private static StoryManager instance;

		public exSpriteFont characterNameFont;
		public exSpriteFont lineFont;
		public GameObject skipButton;
		public float lineDuration = 3f;

		private StoryLevelElement.LineData[] dialog;
		private int speaker;
		private int line;
		private float lineTime;

		public static StoryManager Instance
		{
			get
			{
				if (instance == null)
				{
					instance = FindObjectOfType(typeof(StoryManager)) as StoryManager;
				}
				return instance;
			}
		}

		public bool IsDialogPlaying
		{
			get { return dialog != null; }
		}

		private void Awake()
		{
			GameManager.Instance.LevelLoaded += SkipDialog;
			GameManager.Instance.GameFinished += HandleGameFinished;
			ShowLine();
		}

		private void OnDestroy()
		{
			if (GameManager.Instance != null)
			{
				GameManager.Instance.LevelLoaded -= SkipDialog;
				GameManager.Instance.GameFinished -= HandleGameFinished;
			}
			if (instance == this)
			{
				instance = null;
			}
		}

		/// <summary>
		/// Plays the lines of the data from the first; data without lines plays nothing.
		/// </summary>
		public void StartDialog(StoryLevelElement.StoryData data)
		{
			dialog = data != null && data.dialogText != null && data.dialogText.Length > 0 ? data.dialogText : null;
			speaker = 0;
			line = 0;
			lineTime = 0f;
			ShowLine();
		}

		public void SkipDialog()
		{
			dialog = null;
			ShowLine();
		}

		private void Update()
		{
			if (dialog == null)
			{
				return;
			}
			lineTime += Time.deltaTime;
			if (lineTime < lineDuration)
			{
				return;
			}
			lineTime = 0f;
			line++;
			if (line >= dialog[speaker].lines.Length)
			{
				line = 0;
				speaker++;
				if (speaker >= dialog.Length)
				{
					dialog = null;
				}
			}
			ShowLine();
		}

		/// <summary>
		/// Shows the current line, or hides the fonts and the skip button when no dialog plays.
		/// </summary>
		private void ShowLine()
		{
			characterNameFont.enabled = dialog != null;
			lineFont.enabled = dialog != null;
			if (skipButton != null)
			{
				skipButton.SetActive(dialog != null);
			}
			if (dialog != null)
			{
				characterNameFont.text = dialog[speaker].characterName;
				lineFont.text = dialog[speaker].lines.Length > line ? dialog[speaker].lines[line] : "";
			}
		}

		private void HandleGameFinished()
		{
			StoryLevelElement story = FindObjectOfType<StoryLevelElement>();
			if (story != null && GameManager.Instance.GameResult == GameResult.Finished)
			{
				StartDialog(story.storyData);
			}
		}
	}
}
