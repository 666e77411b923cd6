/*
 * Answers device and app queries (versions, language, identifiers, installed apps, clipboard,
 * storage path and memory), with separate branches for the Unity editor and for device builds.
 * Editor branches return fixed values. Device branches either forward to
 * AndroidUtilitiesManager.Instance, a native clipboard helper or a Java class, or return the same
 * constants as the editor. The vendor, advertising and device-type getters cache into static
 * fields only on device builds. GetValtaroId combines the results of GetIdForVendor and
 * GetAdvertisingId. GetPlistDict stores any parsed appId in a public static field that
 * HasAppInstalledById checks first, so GetPlistDict must run before that shortcut can match.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Prime31;
using ValvitixExtension;

using BRANODEX.Utils;

namespace BRANODEX.Utils
{
	public class PMNativeUtils : AbstractManager
	{
		private static PMNativeUtils instance = null;

		private static GameObject go;
		/// <summary>
		/// Null means not yet resolved. The editor branches of the getters return before writing
		/// these fields, so in the editor they stay null and every call takes the editor branch
		/// again.
		/// </summary>
		private static string idForVendor = null;
		private static string valtaroId = null;
		private static string advertisingId = null;
		private static string deviceType = null;
		private static string deviceTypeString = null;
		/// <summary>
		/// Null until GetPlistDict parses an appId key, or until other code assigns it.
		/// HasAppInstalledById treats an argument equal to this value as installed without asking
		/// the platform.
		/// </summary>
		public static string appId;


		private static string _GetMCC()
		{
			return "";
		}

		private static void _PMClearNotifications()
		{

		}

		private static string _GetAppVersion()
		{
			return "-1";
		}

		private static string _GetBuildVersion()
		{
			return "-1";
		}

		private static string _GetBundleIdentifier()
		{
            return "";
		}

		/// <summary>
		/// Input for GetPlistDict, read as key and value fields joined by "&lt;;;;&gt;". The empty
		/// result here makes GetPlistDict return an empty dictionary.
		/// </summary>
		private static string _GetPlist(string filename)
		{
			return "";
		}

		private static bool _CanShowAppstoreInWindow()
		{
			return false;
		}

		private static float _GetOSVersion()
		{
			return 1f;
		}

		private static string _GetOSVersionString()
		{
			return "1";
		}

		private static string _GetAppstoreLang()
		{
			return "US";
		}

		private static string _GetDeviceLang()
		{
			return "en";
		}

		private static bool _HasApp(string productName)
		{
			return false;
		}

		private static bool _HasAppByScheme(string schemeName)
		{
			return false;
		}

		private static bool _HasAppById(string appId)
		{
			return false;
		}

		private static string _GetDeviceType()
		{
			return "";
		}

		private static string _GetDeviceTypeString()
		{
			return "";
		}

		private static int _GetFPS()
		{
			return -1;
		}

		private static string _GetAdvertisingId()
		{
			return "";
		}

		private static string _GetIdForVendor()
		{
			return "";
		}

		private static bool _IsLimitedAdTracking()
		{
			return false;
		}

		private static string _GetDocumentsPath()
		{
			return "";
		}

		private static void _CopyToClipboard(string clipboard)
		{

		}

		private static string _PasteFromClipboard()
		{
			return "";
		}

		private static void _FunWithViews()
		{

		}

		private static bool _IsWhatsAppAvailable()
		{
			return false;
		}

		private static void _SendWhatsAppMessage(string message)
		{

		}

		private static bool _PMIsTablet()
		{
			return true;
		}

		private static string _GetReceiptPath()
		{
			return "";
		}

		private static string _GetReceipt()
		{
			return "";
		}





		public static string GetReceipt()
		{
			if (Application.isEditor)
			{
				return "";
			}
            else
			{
				return "";
			}
		}

		public static string GetReceiptPath()
		{
			if (Application.isEditor)
			{
				return "";
			}
            else
			{
				return "";
			}
		}



		public static string GetMCC()
        {
			if (Application.isEditor)
			{
				return "";
			}


            else
			{
				return "";
			}

			
        }



		public static bool IsTablet ()
		{
			if (Application.isEditor)
			{
				return true;
			}
			else
			{
				return true;
			}
		}

		public static void PMClearLocalNotifications()
		{
		}



		public static bool IsWhatsAppAvailable()
        {
			if (Application.isEditor)
			{
				return false;
			}
			else
			{
				return false;
			}
        }

		public static void SendWhatsAppMessage(string message)
        {
			if (Application.isEditor)
			{
				
			}
			else
			{
				
			}
        }


		public static void FunWithViews()
        {
			if (Application.isEditor)
			{
				
			}
			else
			{
				
			}
        }

		public static void CopyToClipboard(string clipboard)
		{
			if (Application.isEditor)
			{
				
			}
			else
			{
				// Only device builds pass the text to the native helper. The editor branch does
				// nothing, so nothing reaches the clipboard there.
				ValvitixAndroidNative.Instance.CopyToClippboard(clipboard);
			}
		}



		public static string PasteFromClipboard()
        {
			if (Application.isEditor)
			{
				return string.Empty;

			}
			else
			{
				Debug.Log("PasteFromClipboard NOT SUPPORTED ON THAT PLATFORM");
				return string.Empty;
			}
        }



		/// <summary>
		/// The editor gets the project's Assets data path and devices get
		/// PMUtils.PersistentDataPath, so a file written in the editor and one written on a device
		/// end up in different places.
		/// </summary>
		public static string GetDocumentsPath()
        {
			if (Application.isEditor)
			{
				return Application.dataPath;

			}
			else
			{
				return PMUtils.PersistentDataPath;
			}
        }

		public static int GetFPS()
		{
			if (Application.isEditor)
			{
				return 0;
			}
			else
			{
				Debug.LogWarning("GetFPS not available on android device");
				return 0;
			}
		}


		public static string GetIdForVendor()
		{
			// On a device the fixed string is stored on the first call and reused afterwards. The
			// editor returns it early without caching, so the debug log below runs only on device
			// builds.
			if (idForVendor == null)
			{
				if (Application.isEditor)
				{
					return "ABBA";
				}
				else
				{
					idForVendor = "ABBA";
				}
			}

			if (PMLogger.DEBUG) PMLogger.Log("ID FOR VENDOR=" + idForVendor, PMLogLevel.LOW);
			return idForVendor;
		}

		public static string GetValtaroId()
		{
			
			// Unlike the other getters this one has no editor branch, so the result is cached
			// after the first call in every build.
			if (valtaroId == null)
			{
				string idFromPlist;

				idFromPlist = Application.identifier;

				// One exact bundle identifier uses the vendor ID unchanged. Any other identifier
				// goes through the truncate-and-combine path below.
				if (idFromPlist == "com.valtarogames.DancingBall")
				{
					valtaroId 	= PMNativeUtils.GetIdForVendor();
				}
				else
				{
					string[] splittedArray = idFromPlist.SplitWithoutEmpty('.');

					// Keeps the first two dot-separated segments, so "com.studio.game.lite"
					// becomes "com.studio". An identifier with fewer than two segments is used
					// whole.
					if (splittedArray.Length >= 2)
					{
						idFromPlist 	= splittedArray[0] + '.' + splittedArray[1];
					}

					// The advertising ID is appended before the call to
					// PMIOSApplicationInfo.CreateMD5, so the stored value depends on it. This also
					// triggers the Java lookup inside GetAdvertisingId on a device.
					valtaroId 			= PMIOSApplicationInfo.CreateMD5(idFromPlist + GetAdvertisingId());
				}
			}

			if (PMLogger.DEBUG)
				PMLogger.Log("PMNativeUtils :: GetValtaroId :: " + valtaroId);

			return valtaroId;
		}

		public static bool IsLimitedAdTracking()
		{
			if (Application.isEditor)
			{
				return false;
			}
			else
			{
				return false;
			}
		}

		public static string GetAdvertisingId()
		{
			if (advertisingId == null)
			{
				if (Application.isEditor)
				{
					return "ABBA";
				}
				else
				{
					advertisingId 	= "ABBA";
				}
			}

			// Runs on every device call, not just the first, so the Java lookup repeats. If it
			// throws, the previously stored value is kept and only a log line is written.
			try
            {
				using (AndroidJavaClass jc 	= new AndroidJavaClass("com.valvitix.MainActivity"))
				advertisingId 			= jc.CallStatic<string>("GetAdvertisingID", new object[0]);
				Debug.Log("GetAdvertisingId is " + advertisingId);

			}
            catch (Exception)
            {
				Debug.Log("GetAdvertisingId ERROR!");
            }
			

			if(PMLogger.DEBUG) PMLogger.Log("ADVERTISING_ID=" + advertisingId, PMLogLevel.LOW);

			return advertisingId;
		}

		public static string GetDeviceTypeString()
		{
			// Same lazy pattern as GetIdForVendor: the editor returns "Unknown" uncached, and a
			// device stores it once.
			if (deviceTypeString == null)
			{
				if (Application.isEditor)
				{
					return "Unknown";
				}
				else
				{
					deviceTypeString = "Unknown";
				}
			}

			return deviceTypeString;
		}

		public static PMDeviceType GetDeviceType()
		{
			if (deviceType == null)
			{
				if (Application.isEditor)
				{
					return PMDeviceType.Unknown;
				}
				else
				{
					deviceType = "Unknown";
				}
			}

			return PMDeviceType.Unknown;
		}

		public static bool IsOpenGL2Enabled()
		{
			if (Application.isEditor)
			{
				return true;
			}
			else
			{
				return true;
			}
		}

		public static bool HasAppInstalledById (string appId)
		{
			// This check comes before the editor branch, so a match counts as installed in the
			// editor too. If appId is still null, a null argument also matches and returns true.
			if (PMNativeUtils.appId == appId)
			{
				return true;
			}

			if (Application.isEditor)
			{
				return false;
			}
			else
			{
				return AndroidUtilitiesManager.Instance.HasApp(appId);
			}
		}

		public static bool HasAppInstalledByScheme (string schemeName)
		{
			// Scheme names and product names go through the same HasApp call that
			// HasAppInstalledById uses for ids.
			if (Application.isEditor)
			{
				return false;
			}
			else
			{
				return AndroidUtilitiesManager.Instance.HasApp(schemeName);
			}
		}

		public static bool HasAppInstalled (string productName)
		{
			if (Application.isEditor)
			{
				return false;
			}
			else
			{
				return AndroidUtilitiesManager.Instance.HasApp(productName);
			}
		}

		public static string GetAppstoreLang()
		{
			// On a device this returns the device language, the same call GetDeviceLang makes.
			// Only the editor values differ ("US" versus "EN").
			if (Application.isEditor)
			{
				return "US";
			}
			else
			{
				return AndroidUtilitiesManager.Instance.GetDeviceLanguage();
			}
		}

		public static string GetDeviceLang()
		{
			if (Application.isEditor)
			{
				return "EN" ;
			}
			else
			{
				return AndroidUtilitiesManager.Instance.GetDeviceLanguage();
			}
		}

		public static float GetOSVersion()
		{
			// Devices return whatever GetSDKVersion reports, as a float. The editor always reports
			// 4.6.
			if (Application.isEditor)
			{
				return 4.6f;
			}
			else
			{
				return AndroidUtilitiesManager.Instance.GetSDKVersion();
			}
		}

		public static string GetOSVersionString()
		{
			if (Application.isEditor)
			{
				// In the editor this reports the Unity engine version string in place of an OS
				// version.
				return UnityEngine.Application.unityVersion.ToString();
			}
			else
			{
				return AndroidUtilitiesManager.Instance.GetOSVersionString();
			}
		}

        private static PMNativeUtils GetInstance()
        {
			if (instance == null)
			{
				go 	= new GameObject();
				go.AddComponent<PMNativeUtils> ();
				GameObject.DontDestroyOnLoad (go);
			}

			return instance;
        }

		public static bool CanShowAppstoreInWindow()
		{
			if (Application.isEditor)
			{
				return false;
			}
			else
			{
				Debug.Log("PMNativeUtils CanShowAppstoreInWindow");
				return false;
			}
		}

		public static string GetBundleIdentifier()
		{
			if (Application.isEditor)
			{
				return "com.ValvitixMedia.NewPluginManager";
			}
			else
			{
				return AndroidUtilitiesManager.Instance.GetBundleIdentifier();
			}
		}

		public static string GetAppVersion()
		{
			if (Application.isEditor)
			{
				return "1.0";
			}
			else
			{
				return AndroidUtilitiesManager.Instance.GetAppVersion();
			}
		}

		public static string GetBuildVersion()
		{
			if (Application.isEditor)
			{
				return "1.0";
			}
			else
			{
				return AndroidUtilitiesManager.Instance.GetBuildVersion();
			}
		}

		public static Dictionary<string, string> GetPlistDict (string filename)
		{
			Dictionary<string, string> plistDict 	= new Dictionary<string, string>();
			string plistContent 					= _GetPlist(filename);
			
			// Splits on the literal "<;;;>". For example, "appId<;;;>123<;;;>name<;;;>X" gives the
			// fields appId, 123, name and X.
			string[] plistArray = plistContent.Split(new string[] { "<;;;>" }, StringSplitOptions.None);

			// Reads fields as key/value pairs in order. The i + 1 bound drops an unpaired trailing
			// field, so three fields give one entry.
			for (int i = 0; i + 1 < plistArray.Length; i += 2)
			{
				Debug.Log(plistArray[i] + " === " + plistArray[i+1]);
				// Keys and values are trimmed. A repeated key makes Dictionary.Add throw
				// ArgumentException, which ends the parse with appId already set by any earlier
				// pair.
				plistDict.Add(plistArray[i].Trim(), plistArray[i + 1].Trim());
				// Recording appId here is what lets HasAppInstalledById short-circuit for this
				// application's own id.
				if (plistArray[i].Trim() == "appId")
                {
					appId = plistArray[i + 1].Trim();
                }
			}

			return plistDict;
		}




		public static float GetFreeVirtualMemory ()
		{
			return 0;
		}

		public static float GetTotalUsedMemory()
        {
			return 0;
        }

		public static float GetAppUsedMemory()
        {
			return 0;
        }
	}
}
