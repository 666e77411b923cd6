/*
 * Shows one level as a pressable entry in the level list: its state, number, best score, best
 * time, stars and vehicle icon. Each property setter writes straight into sprite-font text or
 * child objects. Pressing an open level stores its name in the shared level settings and loads the
 * game scene. Pressing a closed level subscribes to store purchase events and opens the unlock
 * menu. A success or failure for the all-levels item unsubscribes again, and a success also
 * unlocks every level.
 */
using System;
using System.Collections;
using IAP;
using ParkingGame.GameConfiguration;
using ParkingGame.Levels;
using ParkingGame.Scoring;
using UnityEngine;
using ParkingGame.Gameplay;
using Settings;

public class LevelButton : Button, ILevelButton
{
	public LevelState State
	{
		get
		{
			return this.state;
		}
		// Every state child is turned off first, and then the one indexed by the enum's integer
		// value is turned on, so only one shows. That value must be a valid index into
		// stateParent. SetLevelData then hides the stars for a closed level.
		set
		{
			this.DisableStates();
			this.state = value;
			this.stateParent[(int)this.state].SetActive(true);
			this.SetLevelData();
		}
	}

	public string LevelName
	{
		get
		{
			return this.levelName;
		}
		set
		{
			this.levelName = value;
			int value2 = 0;
			
			// The name is stored before parsing, so SetCarIcon looks up the new name. For example,
			// "level12" gives ID 12 and the text "12". A name whose remainder does not parse keeps
			// ID -1 and shows the raw name.
			if (int.TryParse(this.levelName.Replace("level", string.Empty), out value2)) {
				this.levelID = value2;
				this.levelNumber.text = value2.ToString();
				this.SetCarIcon(value2);
			} else {
				this.levelID = -1;
				this.levelNumber.text = this.levelName;
				this.SetCarIcon(0);
			}
			if (this.levelNumberSmall != null)
				this.levelNumberSmall.text = this.levelNumber.text;
			// Rebuilding the mesh makes the new text visible; Time and Score do the same.
			this.levelNumber.UpdateMesh(this.levelNumber.meshFilter.sharedMesh);
		}
	}

	public float Time
	{
		set
		{
			if (this.levelTime != null)
			{
				this.levelTime.text = TextUtils.TimeFormater(value);
				this.levelTime.UpdateMesh(this.levelTime.meshFilter.sharedMesh);
				// Zero means nothing is recorded, so the text is updated but the label is hidden.
				// Score follows the same rule.
				if (value == 0f)
				{
					this.levelTime.enabled = false;
					return;
				}
				this.levelTime.enabled = true;
			}
		}
	}

	public int Score
	{
		get
		{
			return this.score;
		}
		set
		{
			this.score = value;
			if (this.levelScore != null)
			{
				this.levelScore.text = TextUtils.IntFormater(value);
				this.levelScore.UpdateMesh(this.levelScore.meshFilter.sharedMesh);
				if (value == 0)
				{
					this.levelScore.enabled = false;
					return;
				}
				this.levelScore.enabled = true;
			}
		}
	}

	public int StarCount
	{
		get
		{
			return this.starCount;
		}
		set
		{
			this.starCount = value;
			this.SetStarCount(value);
		}
	}

	private void OnDestroy()
	{
	}

	/// <summary>
	/// Stars whose index is below value are shown. A value of 2 shows stars[0] and stars[1], a
	/// value above the length shows all of them, and zero or less shows none.
	/// </summary>
	private void SetStarCount(int value)
	{
		for (int i = 0; i < this.stars.Length; i++)
		{
			this.stars[i].SetActive(i < value);
		}
	}

	private void SetCarIcon(int levelIndex)
	{
		// Only the icon whose vehicle matches is active. Entries without an icon object are
		// skipped.
		VehicleType vehicleType = this.GetVehicleType(this.LevelName, Settings.GameSettings.Instance.levelSettings.VehicleType);
		for (int i = 0; i < this.icons.Length; i++)
		{
			if (this.icons[i].icon)
				this.icons[i].icon.SetActive(this.icons[i].vehicle == vehicleType);
		}
	}

	/// <summary>
	/// The per-level entry wins if its vehicle is a defined enum value. Otherwise the mode-wide
	/// vehicle is used if defined, and otherwise the given default.
	/// </summary>
	private VehicleType GetVehicleType(string levelName, VehicleType defaultVehicleType)
	{
		GameModeConfig modeConfig = GameConfigDataManager.Instance.ModeConfig;
		if (modeConfig != null)
		{
			ModeLevelConfig modeLevelConfig;
			if (modeConfig.LevelsConfig != null && modeConfig.LevelsConfig.TryGetValue(levelName, out modeLevelConfig) && Enum.IsDefined(typeof(VehicleType), modeLevelConfig.VehicleType))
			{
				return modeLevelConfig.VehicleType;
			}
			if (Enum.IsDefined(typeof(VehicleType), modeConfig.VehicleType))
			{
				return modeConfig.VehicleType;
			}
		}
		return defaultVehicleType;
	}

	protected override void OnButtonUp()
	{
		if (this.state == LevelState.Closed)
		{
			// A purchase of all levels made in the unlock menu it opens unlocks them; attached once however often
			// the menu opens.
			this.ChangeInAppHAndlersAttachment(false);
			this.ChangeInAppHAndlersAttachment(true);
			UnlockLevel.Instance.OpenMenu(this.levelID);
		}
		else
		{
			this.LoadLevel();
			base.OnButtonUp();
		}
	}

	/// <summary>
	/// The name must be in the settings before the scene loads, because that is where the selected
	/// level is passed on.
	/// </summary>
	public void LoadLevel()
	{
		GameSettings.Instance.levelSettings.LevelName = this.LevelName;
		LevelLoader.LoadLevel(UnitySceneManager.GameSceneName);
	}

	private void HandleStoreManagerInstanceInAppPurchuaseFail(string obj)
	{
		// Only the all-levels item the unlock menu offers is its concern; other purchases pass.
		if (obj != IAPItemID.iap_level_all.ToString()) return;
		this.ChangeInAppHAndlersAttachment(false);
		Debug.Log("In APP: FAIL");
	}

	/// <summary>
	/// Handlers are detached before unlocking, so a later purchase elsewhere does not reach this
	/// button.
	/// </summary>
	private void HandleStoreManagerInstanceInAppPurchuaseSuccess(string obj)
	{
		if (obj != IAPItemID.iap_level_all.ToString()) return;
		Debug.Log("In APP: SUCCESS");
		this.ChangeInAppHAndlersAttachment(false);
		LevelScoreDataManager.Instance.UnlockAllLevels();
	}

	/// <summary>
	/// Both handlers are added or removed together.
	/// </summary>
	public void ChangeInAppHAndlersAttachment(bool attachmentState)
	{
		if (attachmentState)
		{
			StoreManager.Instance.InAppPurchuaseSuccess += this.HandleStoreManagerInstanceInAppPurchuaseSuccess;
			StoreManager.Instance.InAppPurchuaseFail += this.HandleStoreManagerInstanceInAppPurchuaseFail;
			return;
		}
		StoreManager.Instance.InAppPurchuaseSuccess -= this.HandleStoreManagerInstanceInAppPurchuaseSuccess;
		StoreManager.Instance.InAppPurchuaseFail -= this.HandleStoreManagerInstanceInAppPurchuaseFail;
	}

	private IEnumerator WaitAndLoadLevel()
	{
        yield return new WaitForSeconds(0.5f);
	}

	private void SetLevelData()
	{
		if (this.state == LevelState.Closed)
		{
			for (int i = 0; i < this.stars.Length; i++)
			{
				this.stars[i].SetActive(false);
			}
		}
	}

	private void DisableStates()
	{
		for (int i = 0; i < this.stateParent.Length; i++)
		{
			this.stateParent[i].SetActive(false);
		}
	}

	public GameObject[] stars = new GameObject[3];

	/// <summary>
	/// Indexed by the LevelState value.
	/// </summary>
	public GameObject[] stateParent = new GameObject[3];

	public LevelButton.CarIcon[] icons;

	public exSpriteFont levelNumber;

	public exSpriteFont levelNumberSmall;

	public exSpriteFont levelScore;

	public exSpriteFont levelTime;

	private int starsScore;

	private string levelName;

	private int score;

	private LevelState state;

	private int starCount;

	/// <summary>
	/// Stays -1 until a numeric name parses; it is the ID handed to the unlock menu.
	/// </summary>
	private int levelID = -1;

	/// <summary>
	/// Pairs a vehicle type with the object shown for it.
	/// </summary>
	[Serializable]
	public class CarIcon
	{
		public VehicleType vehicle;
		public GameObject icon;
	}
}
