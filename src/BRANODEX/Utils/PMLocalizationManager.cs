/*
 * Decides whether the device is in a listed European region from three sources: the mobile country
 * code, a country looked up over HTTP, and the device region. A lazily created singleton that
 * survives scene loads holds the results. The first read of any static property creates it, reads
 * the code and region at once, and starts the lookup as a coroutine. A first answer is computed
 * straight away without the IP country and is recomputed when the lookup ends, after which IsReady
 * turns true and LocalizationManagerReadyEvent fires.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using BRANODEX.Utils;

namespace BRANODEX.Utils
{
	public class PMLocalizationManager : MonoBehaviour
	{
		private bool _isInEU = false;
		private bool _isReady = false;
		private static PMLocalizationManager instance = null;

		/// <summary>
		/// Raised once the lookup ends, whether it succeeded or not; handlers added later are not
		/// called, so check IsReady first.
		/// </summary>
		public static event Action LocalizationManagerReadyEvent;

		/// <summary>
		/// The country lookup, from the setting PM_GEO_URL (an address on this machine).
		/// </summary>
		public static string geoUrl = Environment.GetEnvironmentVariable("PM_GEO_URL") ?? "http://127.0.0.1/geo/me";

		private string _mccCode = string.Empty;
		private string _countryByIp = string.Empty;
		private string _deviceRegion = string.Empty;

		/// <summary>
		/// The IP country and the device region must equal an entry exactly, including case.
		/// </summary>
		private List<string> euCountries = new List<string>()
		{
			"AT", "BE", "BG", "HR", "CH", "CY", "CZ", "DK", "EE", "FI", "FR", "DE", "EL", "GR", "HU", "IE", "IS", "IT", "LI",
			"LV", "LT", "LU", "MT", "NL", "NO", "PL", "PT", "RO", "SK", "SI", "ES", "SE", "UK", "GB", "GF", "GP", "MQ", "YT",
			"MF", "RE", "GI", "AX", "MC", "SM", "VA", "AD"
		};

		/// <summary>
		/// Runs Initialize before returning, so the first caller sees IsReady false.
		/// </summary>
		private static PMLocalizationManager Instance
		{
			get
			{
				if (instance == null)
				{
					var gameObject = new GameObject("PMLocalizationManager", typeof(PMLocalizationManager));
					var localizationManager = (PMLocalizationManager)gameObject.GetComponent(typeof(PMLocalizationManager));
					localizationManager.Initialize();
					instance = localizationManager;
					DontDestroyOnLoad(gameObject);
				}

				return instance;
			}
		}

		public static string MccCode
		{
			get { return Instance._mccCode; }
		}

		public static string CountryByIp
		{
			get { return Instance._countryByIp; }
		}

		public static string DeviceRegion
		{
			get { return Instance._deviceRegion; }
		}

		public static bool IsInEu
		{
			get { return Instance._isInEU; }
		}

		public static bool IsReady
		{
			get { return Instance._isReady; }
		}

		public void Initialize()
		{
			instance = this;

			LoadLocalizationByMCC();
			LoadLocalizationByRegion();
			StartCoroutine(LoadLocalizationByIp());
			// _countryByIp is still empty here because the coroutine resumes no earlier than the
			// next frame, so this answer rests on the code or the region alone.
			_isInEU = IsInEU();
		}

		/// <summary>
		/// Examples with an empty code: IP "FR" gives true, IP "US" or "Unknown" gives false
		/// whatever the region, and only an empty IP result lets region "DE" decide.
		/// </summary>
		private bool IsInEU()
		{
			// Check based on device country code
			if (_mccCode != String.Empty)
			{
				switch (_mccCode)
				{
					case "232":
						return true;
					case "206":
						return true;
					case "284":
						return true;
					case "219":
						return true;
					case "228":
						return true;
					case "280":
						return true;
					case "230":
						return true;
					case "238":
						return true;
					case "248":
						return true;
					case "244":
						return true;
					case "208":
						return true;
					case "262":
						return true;
					case "202":
						return true;
					case "216":
						return true;
					case "272":
						return true;
					case "274":
						return true;
					case "222":
						return true;
					case "295":
						return true;
					case "247":
						return true;
					case "246":
						return true;
					case "270":
						return true;
					case "278":
						return true;
					case "204":
						return true;
					case "242":
						return true;
					case "260":
						return true;
					case "268":
						return true;
					case "231":
						return true;
					case "293":
						return true;
					case "214":
						return true;
					case "240":
						return true;
					case "234":
						return true;
					case "647":
						return true;
					case "310":
						return true;
					case "609":
						return true;
					case "334":
						return true;
					case "308":
						return true;
					case "226":
						return true;
					case "266":
						return true;
					case "212":
						return true;
					case "292":
						return true;
					case "225":
						return true;
					case "213":
						return true;
				}

				// BONUS CHECK for eroaming SIM active but phone is from relevant region
				if (_mccCode != "901")
				{
					// A non-empty code not matched above, other than 901, settles the answer as
					// false without consulting the IP or region.
					return false;
				}
			}

			// Check based on IP address
			if (euCountries.Contains(_countryByIp))
			{
				return true;
			}

			// Any non-empty IP result other than the "Unknown" sentinel is final, so a non-EU IP
			// returns false here.
			if (!string.IsNullOrEmpty(_countryByIp) && _countryByIp != "Unknown")
			{
				return false;
			}

			// Only "Unknown" can still be non-empty here, so a failed lookup returns false and the
			// region counts only before the lookup ends.
			if (!string.IsNullOrEmpty(_countryByIp))
			{
				return false;
			}

			if (euCountries.Contains(_deviceRegion))
			{
				return true;
			}

			return false;
		}

		private IEnumerator LoadLocalizationByIp()
		{
			WWW www = new WWW(geoUrl);
			yield return www;
			// Success means the request finished with an empty error. Otherwise, or without a
			// "country" key, or on any exception while parsing or casting, "Unknown" is stored.
			if (www.isDone && string.IsNullOrEmpty(www.error))
			{
				try
				{
					var dict = (Dictionary<string, object>)MiniJSON.Json.Deserialize(www.text);
					if (dict.ContainsKey("country"))
					{
						_countryByIp = dict["country"].ToString();
						if (PMLogger.DEBUG)
						{
							PMLogger.Log("ConsentManager :: GetTrackingLocalization :: " + _countryByIp);
						}
					}
					else
					{
						_countryByIp = "Unknown";
					}
				}
				catch (Exception)
				{
					_countryByIp = "Unknown";
				}
			}
			else
			{
				_countryByIp = "Unknown";
			}
			
			// Recomputed before _isReady is set, so ready-event handlers and IsReady readers get
			// the answer that includes the IP country.
			_isInEU = IsInEU(); // retry check with new localization
			_isReady = true;

			if (LocalizationManagerReadyEvent != null)
			{
				LocalizationManagerReadyEvent();
			}
		}

		private void LoadLocalizationByMCC()
		{
			_mccCode = PMNativeUtils.GetMCC();
		}
		
		private void LoadLocalizationByRegion()
		{
			_deviceRegion = PluginManager.GetDeviceLocalization();
		}
	}
}
