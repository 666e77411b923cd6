using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// The publisher's plugin manager: local parameters (Resources/PMLocalParameters plist), remote
/// parameters (a flat XML config downloaded from the "xmlUrl" local parameter, kept in the player
/// preferences between runs), store pages, review, mail, popups, prompts and events. Nothing here
/// reaches an outside service: native popups, stores and analytics only print what they would do.
/// </summary>
public class PluginManager : MonoBehaviour
{
	/// <summary>
	/// File, among the config downloader's saved configs, holding the last downloaded remote config.
	/// </summary>
	const string SavedConfigFile = "PMRemoteConfig.xml";
	const string ConfigUrlKey = "xmlUrl";

	public static PluginManager Instance { get; private set; }
	public static bool IsPluginManagerReady { get; private set; }

	public static event PMAction PluginManagerIsReadyEvent;
	public static event PMAction PromptCancelledEvent;
	public static event PMAction RateThisAppSuccessEvent;
	public static event PMAction RateThisAppFailEvent;
	public static event PMActionString PopupButtonClickEvent;
	public static event PMActionString PromptWithOneFieldFinishedEvent;
	public static event PMAction RefreshConfigSuccessEvent;
	public static event PMAction RefreshConfigFailEvent;

	/// <summary>
	/// Address of the remote config; when empty, the "xmlUrl" local parameter is used.
	/// </summary>
	public string configUrl = string.Empty;

	static Dictionary<string, string> localParameters = new Dictionary<string, string>();
	static Dictionary<string, string> remoteParameters = new Dictionary<string, string>();

	PMConfigDownloader downloader;

	private void Awake()
	{
		if (Instance != null && Instance != this)
		{
			Destroy(gameObject);
			return;
		}
		Instance = this;
		IsPluginManagerReady = false;
		LoadLocalParameters();
		downloader = gameObject.AddComponent<PMConfigDownloader>();
		downloader.ConfigDownloadedEvent += HandleConfigDownloaded;
		downloader.ConfigDownloadFailedEvent += HandleXmlDownloadFailed;
		remoteParameters = ParametersOf(downloader.LoadConfigFromFile(SavedConfigFile));
	}

	private void Start()
	{
		if (Instance != this)
		{
			return;
		}
		gameObject.AddComponent<PlatformPluginManager>();
		if (!RefreshConfigFrom(ConfigUrl))
		{
			SetReady();
		}
	}

	private void OnDestroy()
	{
		if (Instance == this)
		{
			Instance = null;
			IsPluginManagerReady = false;
			popups.Clear();
		}
	}

	static void LoadLocalParameters()
	{
		localParameters = new Dictionary<string, string>();
		TextAsset asset = Resources.Load<TextAsset>("PMLocalParameters");
		if (asset == null)
		{
			return;
		}
		try
		{
			localParameters = PlistSimpleReader.LoadPlist(asset.text) ?? localParameters;
		}
		catch (Exception e)
		{
			Debug.LogWarning("PluginManager: can't read local parameters: " + e.Message);
		}
		// The setting PM_CONFIG_URL (an address on this machine, or a file) is the "xmlUrl" local parameter.
		string configSetting = Environment.GetEnvironmentVariable("PM_CONFIG_URL");
		if (!string.IsNullOrEmpty(configSetting))
		{
			localParameters[ConfigUrlKey] = configSetting;
		}
	}

	/// <summary>
	/// The parameters of a config: the root's child elements, name and text; the last of a repeated name wins.
	/// </summary>
	static Dictionary<string, string> ParametersOf(System.Xml.XmlDocument config)
	{
		Dictionary<string, string> result = new Dictionary<string, string>();
		if (config != null && config.DocumentElement != null)
		{
			foreach (System.Xml.XmlNode item in config.DocumentElement.ChildNodes)
			{
				result[item.Name] = item.InnerText;
			}
		}
		return result;
	}

	/// <summary>
	/// A downloaded config is saved, to be in force at the next start.
	/// </summary>
	void HandleConfigDownloaded(string url, System.Xml.XmlDocument config)
	{
		downloader.SaveConfigToFile(SavedConfigFile, config.OuterXml);
		HandleXmlDownloaded(url, ParametersOf(config));
	}

	void HandleXmlDownloaded(string url, Dictionary<string, string> parameters)
	{
		remoteParameters = parameters;
		Debug.Log("PluginManager: config refreshed from " + url);
		SetReady();
		PlatformPluginManager.OnConfigurationWasChanged();
		// Objects that read remote parameters refresh with the application's data.
		if (ApplicationInitialization.IsInitialized)
		{
			ApplicationInitialization.Initialize();
		}
		if (RefreshConfigSuccessEvent != null)
		{
			RefreshConfigSuccessEvent();
		}
	}

	/// <summary>
	/// A failed download leaves the parameters as they were.
	/// </summary>
	void HandleXmlDownloadFailed(string url, string error)
	{
		Debug.LogWarning("PluginManager: config refresh failed (" + url + "): " + error);
		SetReady();
		if (RefreshConfigFailEvent != null)
		{
			RefreshConfigFailEvent();
		}
	}

	static void SetReady()
	{
		if (IsPluginManagerReady)
		{
			return;
		}
		IsPluginManagerReady = true;
		// The platform's providers start with the parameters in force.
		if (Instance != null)
		{
			Instance.GetComponent<PlatformPluginManager>().Initialize();
		}
		if (PluginManagerIsReadyEvent != null)
		{
			PluginManagerIsReadyEvent();
		}
	}

	public static string GetRemoteParameter(string key)
	{
		string value;
		return key != null && remoteParameters.TryGetValue(key, out value) && value != null ? value : string.Empty;
	}

	public static string GetLocalParameter(string key)
	{
		string value;
		return key != null && localParameters.TryGetValue(key, out value) && value != null ? value : string.Empty;
	}

	/// <summary>
	/// The local parameter key whose value is the one given, or an empty string.
	/// </summary>
	public static string GetLocalParameterKey(string value)
	{
		foreach (KeyValuePair<string, string> pair in localParameters)
		{
			if (pair.Value == value)
			{
				return pair.Key;
			}
		}
		return string.Empty;
	}

	/// <summary>
	/// The remote value if the config holds one, otherwise the local value.
	/// </summary>
	public static string GetParameter(string key)
	{
		string remote = GetRemoteParameter(key);
		return remote != string.Empty ? remote : GetLocalParameter(key);
	}

	/// <summary>
	/// Two-letter upper-case code of the device language.
	/// </summary>
	public static string GetDeviceLocalization()
	{
		string language = Application.systemLanguage.ToString();
		CultureInfo culture = CultureInfo.GetCultures(CultureTypes.NeutralCultures).FirstOrDefault(c => c.EnglishName == language);
		return culture != null ? culture.TwoLetterISOLanguageName.ToUpperInvariant() : "EN";
	}

	public static void RefreshConfig()
	{
		if (Instance == null || !Instance.RefreshConfigFrom(Instance.ConfigUrl))
		{
			Debug.LogWarning("PluginManager: no config address set");
			if (RefreshConfigFailEvent != null)
			{
				RefreshConfigFailEvent();
			}
		}
	}

	string ConfigUrl
	{
		get
		{
			if (!string.IsNullOrEmpty(configUrl))
			{
				return configUrl;
			}
			string local = GetLocalParameter(ConfigUrlKey);
			return local != string.Empty ? local : PlatformPluginManager.xmlUrl;
		}
	}

	public static void RefreshConfig(string url)
	{
		if (Instance == null || !Instance.RefreshConfigFrom(url))
		{
			if (RefreshConfigFailEvent != null)
			{
				RefreshConfigFailEvent();
			}
		}
	}

	bool RefreshConfigFrom(string url)
	{
		if (string.IsNullOrEmpty(url))
		{
			return false;
		}
		downloader.DownloadConfig(url);
		return true;
	}

	public static bool AppIsInstalled(string appId)
	{
		return false;
	}

	public static void DisplayAppInStore(string appId, string campaignId, string affiliateId)
	{
		Debug.Log("PluginManager: store page of " + appId + " (campaign " + campaignId + ", from " + affiliateId + ")");
		Application.OpenURL("market://details?id=" + appId);
	}

	public static void DisplayAppReviewPage(string appId)
	{
		Debug.Log("PluginManager: review page of " + appId);
		Application.OpenURL("market://details?id=" + appId);
	}

	/// <summary>
	/// The native popup's stand-in: the popup is printed and offered on screen (OnGUI, one at a time)
	/// until one of its buttons is clicked, which raises PopupButtonClickEvent with that button's text.
	/// </summary>
	public static void ShowPopup(string title, string message, string button)
	{
		ShowPopup(title, message, new string[] { button });
	}

	public static void ShowPopup(string title, string message, string[] buttons)
	{
		Debug.Log("PluginManager popup: " + title + " | " + message + " [" + string.Join(", ", buttons ?? new string[0]) + "]");
		popups.Add(new KeyValuePair<string, string[]>(title + " | " + message, buttons ?? new string[0]));
	}

	static readonly List<KeyValuePair<string, string[]>> popups = new List<KeyValuePair<string, string[]>>();

	private void OnGUI()
	{
		if (Instance != this || popups.Count == 0)
		{
			return;
		}
		KeyValuePair<string, string[]> popup = popups[0];
		GUILayout.Label(popup.Key);
		foreach (string button in popup.Value)
		{
			if (GUILayout.Button(button))
			{
				popups.Remove(popup);
				if (PopupButtonClickEvent != null)
				{
					PopupButtonClickEvent(button);
				}
				return;
			}
		}
	}

	/// <summary>
	/// The prompt is the on-screen keyboard: what is typed there finishes it, closing the keyboard cancels it.
	/// </summary>
	public static void ShowPrompt(string title, string message, string placeholder, bool secure)
	{
		Debug.Log("PluginManager prompt: " + title + " | " + message);
		Instance.StartCoroutine(WaitForPrompt(TouchScreenKeyboard.Open(placeholder, TouchScreenKeyboardType.Default, false, false, secure)));
	}

	static System.Collections.IEnumerator WaitForPrompt(TouchScreenKeyboard keyboard)
	{
		while (!keyboard.done)
		{
			yield return null;
		}
		if (keyboard.wasCanceled)
		{
			if (PromptCancelledEvent != null)
			{
				PromptCancelledEvent();
			}
		}
		else if (PromptWithOneFieldFinishedEvent != null)
		{
			PromptWithOneFieldFinishedEvent(keyboard.text);
		}
	}

	public static void ShowMailComposer(string address, string subject, string body, bool isHtml)
	{
		Application.OpenURL("mailto:" + address + "?subject=" + WWW.EscapeURL(subject) + "&body=" + WWW.EscapeURL(body));
	}

	public static void LogEvent(string eventName, Dictionary<string, string> parameters)
	{
		Debug.Log("PluginManager event: " + eventName + (parameters == null ? string.Empty : " " + string.Join(", ", parameters.Select(p => p.Key + "=" + p.Value))));
	}

	/// <summary>
	/// The rate prompt is offered until the review page has been opened once.
	/// </summary>
	public static bool CanShowRateThisApp()
	{
		return PlayerPrefs.GetInt(PrefNamesInt.WasAppRated.ToString(), 0) == 0;
	}

	/// <summary>
	/// Opens the review page, marks the app rated and reports the outcome.
	/// </summary>
	public static void RateThisApp()
	{
		if (!CanShowRateThisApp())
		{
			if (RateThisAppFailEvent != null)
			{
				RateThisAppFailEvent();
			}
			return;
		}
		PlayerPrefs.SetInt(PrefNamesInt.WasAppRated.ToString(), 1);
		DisplayAppReviewPage(GetLocalParameter("appId"));
		if (RateThisAppSuccessEvent != null)
		{
			RateThisAppSuccessEvent();
		}
	}

	/// <summary>
	/// True while the build is under store review (remote parameter PM_IN_REVIEW).
	/// </summary>
	public static bool IsInReview()
	{
		return GetRemoteParameter("PM_IN_REVIEW").ToUpperInvariant() == "TRUE";
	}

	public static void ChangeConsents()
	{
		ConsentManager.Instance.ChangeConsents();
	}
}
