using System;
using UnityEngine;

/// <summary>
/// The player's consents (analytics, purchases, multiplayer, ads), kept in the player preferences.
/// There is no consent dialog: consents are ready at once and none is given until granted.
/// </summary>
public class ConsentManager
{
	static ConsentManager instance;

	public static ConsentManager Instance
	{
		get { return instance ?? (instance = new ConsentManager()); }
	}

	public event PMAction ConsentsReadyEvent;

	public bool ConsentsReady
	{
		get { return true; }
	}

	public bool HasConsent(ConsentType type)
	{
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

	/// <summary>
	/// Would open the consent panel; prints it, as there is no panel.
	/// </summary>
	public void ChangeConsents()
	{
		Debug.Log("ConsentManager: consent panel (analytics " + HasConsent(ConsentType.analytics) + ", advertisements " + HasConsent(ConsentType.advertisements) + ")");
		if (ConsentsReadyEvent != null)
		{
			ConsentsReadyEvent();
		}
	}
}
