using System.Collections.Generic;
using ParkingGame.Levels;
using ParkingGame.Scoring;
using Settings;
using UnityEngine;

/// <summary>
/// Builds one element per level of the chosen mode from a template, in level order, filled with the saved scores
/// of the chosen mode, difficulty and vehicle; rebuilds when the choice or the scores change.
/// </summary>
public abstract class BaseLevelListManager<T> : MonoBehaviour where T : Component
{
	/// <summary>
	/// Copied for each level; the template itself stays hidden.
	/// </summary>
	public T elementTemplate;

	public Transform container;

	/// <summary>
	/// Offset from one element to the next, starting at the template's place.
	/// </summary>
	public Vector3 spacing = new Vector3(2f, 0f, 0f);

	protected readonly List<GameObject> elements = new List<GameObject>();

	protected virtual void Start()
	{
		GameSettings.Instance.levelSettings.GameModeChanged += HandleSettingsChanged;
		GameSettings.Instance.levelSettings.GameDifficultyChanged += HandleSettingsChanged;
		GameSettings.Instance.levelSettings.VehicleTypeChanged += HandleSettingsChanged;
		LevelScoreDataManager.Instance.ScoreReloadHandler += InitList;
		InitList();
	}

	protected virtual void OnDestroy()
	{
		GameSettings.Instance.levelSettings.GameModeChanged -= HandleSettingsChanged;
		GameSettings.Instance.levelSettings.GameDifficultyChanged -= HandleSettingsChanged;
		GameSettings.Instance.levelSettings.VehicleTypeChanged -= HandleSettingsChanged;
		LevelScoreDataManager.Instance.ScoreReloadHandler -= InitList;
	}

	private void HandleSettingsChanged<TValue>(TValue value)
	{
		InitList();
	}

	public List<GameObject> Elements
	{
		get { return elements; }
	}

	protected virtual void InitList()
	{
		foreach (GameObject element in elements)
		{
			Destroy(element);
		}
		elements.Clear();
		elementTemplate.gameObject.SetActive(false);

		LevelSelection selection = GameSettings.Instance.levelSettings;
		string[] levels = LevelDataManager.Instance.GetLevelList(selection.GameMode);
		List<LevelScoreData> scores = LevelScoreDataManager.Instance.LoadModeScores(selection.GameMode, selection.GameDifficulty, selection.VehicleType);
		Transform parent = container != null ? container : transform;
		for (int i = 0; i < levels.Length; i++)
		{
			T element = Instantiate(elementTemplate, parent);
			element.transform.localPosition = elementTemplate.transform.localPosition + spacing * i;
			element.gameObject.SetActive(true);
			elements.Add(CreateElement(levels[i], element, scores[i]));
		}
	}

	protected abstract GameObject CreateElement(string name, T element, LevelScoreData data);
}
