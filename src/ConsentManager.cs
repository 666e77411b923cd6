using System;
using BRANODEX.Utils;
using UnityEngine;

/// <summary>
/// The player's consents (analytics, purchases, multiplayer, ads), kept in the player preferences.
/// In the EU (PMLocalizationManager) they are asked for in a consent panel, the plugin manager's
/// popup, before consent-bound services start; outside the EU they are given. The panel opens by
/// itself while the player has not yet answered it, and again through ChangeConsents.
/// </summary>
public class ConsentManager
{
	const string AnsweredPref = "ConsentsAnswered";
	const string PanelTitle = "Your privacy";
	const string Accept = "Accept";
	const string Decline = "Decline";

	static ConsentManager instance;

	public static ConsentManager Instance
	{
		get { return instance ?? (instance = new ConsentManager()); }
	}

	public event PMAction ConsentsReadyEvent;

	bool panelOpen;

	ConsentManager()
	{
		if (PMLocalizationManager.IsReady)
		{
			HandleLocalizationReady();
		}
		else
		{
			PMLocalizationManager.LocalizationManagerReadyEvent += HandleLocalizationReady;
		}
	}

	/// <summary>
	/// Ready once the player has answered the panel, or once the player is known to be outside the EU.
	/// </summary>
	public bool ConsentsReady
	{
		get { return Answered || (PMLocalizationManager.IsReady && !PMLocalizationManager.IsInEu); }
	}

	static bool Answered
	{
		get { return PlayerPrefs.GetInt(AnsweredPref, 0) == 1; }
	}

	public bool HasConsent(ConsentType type)
	{
		if (!Answered)
		{
			return ConsentsReady;
		}
		return PlayerPrefs.GetInt("Consent_" + type, 0) == 1;
	}

	/// <summary>
	/// A random id of the given length, kept once made, that identifies the user to consent-bound
	/// services.
	/// </summary>
	public string GetUserConsentId(int length)
	{
		string id = PlayerPrefs.GetString("ConsentUserId", string.Empty);
		if (id.Length < length)
		{
			id = (Guid.NewGuid().ToString("N") + Guid.NewGuid().ToString("N"));
			PlayerPrefs.SetString("ConsentUserId", id);
		}
		return id.Substring(0, Math.Min(length, id.Length));
	}

	void HandleLocalizationReady()
	{
		if (Answered)
		{
			return;
		}
		if (PMLocalizationManager.IsInEu)
		{
			ChangeConsents();
		}
		else
		{
			RaiseReady();
		}
	}

	/// <summary>
	/// Opens the consent panel; the player's answer applies to every kind of consent.
	/// </summary>
	public void ChangeConsents()
	{
		if (panelOpen)
		{
			return;
		}
		panelOpen = true;
		PluginManager.PopupButtonClickEvent += HandlePanelAnswer;
		PluginManager.ShowPopup(PanelTitle, "We use your data for analytics and advertisements (analytics " + HasConsent(ConsentType.analytics) + ", advertisements " + HasConsent(ConsentType.advertisements) + ").", new string[] { Accept, Decline });
	}

	void HandlePanelAnswer(string button)
	{
		if (button != Accept && button != Decline)
		{
			return;
		}
		PluginManager.PopupButtonClickEvent -= HandlePanelAnswer;
		panelOpen = false;
		int value = button == Accept ? 1 : 0;
		foreach (ConsentType type in Enum.GetValues(typeof(ConsentType)))
		{
			PlayerPrefs.SetInt("Consent_" + type, value);
		}
		PlayerPrefs.SetInt(AnsweredPref, 1);
		PlayerPrefs.Save();
		Debug.Log("ConsentManager: consents " + (value == 1 ? "given" : "refused"));
		RaiseReady();
	}

	void RaiseReady()
	{
		PlatformPluginManager.ChangeConsent(HasConsent(ConsentType.advertisements));
		if (ConsentsReadyEvent != null)
		{
			ConsentsReadyEvent();
		}
	}
}
