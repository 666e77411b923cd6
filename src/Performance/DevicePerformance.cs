using System;
using UnityEngine;

namespace Performance
{
	/// <summary>
	/// Decides the device's performance class: a class chosen in the quality settings (saved),
	/// else the class the performance config (remote parameter PERFORMANCE_CLASSES, "Class=dev;dev|...")
	/// lists the device under, else Fast. Remote parameters named after a PerformanceFunctionality
	/// override per-feature settings.
	/// </summary>
	public class DevicePerformance : MonoBehaviour
	{
		const string classPref = "DevicePerformanceClass";
		const string configParameter = "PERFORMANCE_CLASSES";

		public static DevicePerformance Instance { get; private set; }

		public event Action PerformanceInitialized;
		public event Action PerformanceClassChanged;

		public bool IsInitialized { get; private set; }

		public DevicePerformanceClass PerformanceClass { get; private set; }

		/// <summary>
		/// The class is chosen as the manager wakes, so objects that read it as they wake see it; listeners hear
		/// PerformanceInitialized at Start.
		/// </summary>
		void Awake()
		{
			Instance = this;
			PerformanceClass = ChooseClass();
		}

		void Start()
		{
			IsInitialized = true;
			if (PerformanceInitialized != null)
			{
				PerformanceInitialized();
			}
		}

		void OnDestroy()
		{
			if (Instance == this)
			{
				Instance = null;
			}
		}

		DevicePerformanceClass ChooseClass()
		{
			int saved = PlayerPrefs.GetInt(classPref, (int)DevicePerformanceClass.None);
			if (saved != (int)DevicePerformanceClass.None)
			{
				return (DevicePerformanceClass)saved;
			}

			PerformanceClassConfig config = PerformanceClassConfig.ParseFromString(PluginManager.GetParameter(configParameter));
			if (config != null)
			{
				string device = GetCurrentStringIdentifier();
				foreach (PerformanceClassRecord record in config.performanceClassDefinition)
				{
					if (Array.IndexOf(record.deviceTypes, device) >= 0)
					{
						return record.performanceClass;
					}
				}
			}

			return DevicePerformanceClass.Fast;
		}

		/// <summary>
		/// Applies and saves the class, then tells every listener.
		/// </summary>
		public void SetPerformanceClass(DevicePerformanceClass performanceClass)
		{
			PerformanceClass = performanceClass;
			PlayerPrefs.SetInt(classPref, (int)performanceClass);
			PlayerPrefs.Save();
			if (PerformanceClassChanged != null)
			{
				PerformanceClassChanged();
			}
		}

		public string GetCurrentStringIdentifier()
		{
			return SystemInfo.deviceModel;
		}

		/// <summary>
		/// The remote per-feature settings, or null when the remote config defines none.
		/// </summary>
		public DisabledFunctionalityParams GetRemoteSettings(PerformanceFunctionality functionality)
		{
			DisabledFunctionalityParams settings = DisabledFunctionalityParams.ParseFromString(PluginManager.GetRemoteParameter(functionality.ToString()));
			if (settings != null)
			{
				settings.functionalityType = functionality;
			}
			return settings;
		}

		/// <summary>
		/// The entry for the current class, else the one for the nearest slower class, else null.
		/// </summary>
		public DisabledClassParam GetValueForCurrentClass(DisabledFunctionalityParams functionalityParams)
		{
			DisabledClassParam best = null;
			if (functionalityParams != null && functionalityParams.classParams != null)
			{
				foreach (DisabledClassParam classParam in functionalityParams.classParams)
				{
					if (classParam.performanceClass <= PerformanceClass && (best == null || classParam.performanceClass > best.performanceClass))
					{
						best = classParam;
					}
				}
			}
			return best;
		}

		public bool ContainsCurrentDevice(DisabledFunctionalityParams functionalityParams)
		{
			return functionalityParams != null && functionalityParams.GetParamsForCurrentDevice() != null;
		}

		public bool ClassSlowerEqual(DevicePerformanceClass performanceClass)
		{
			return PerformanceClass <= performanceClass;
		}

		/// <summary>
		/// Against the classes the settings list, else against the class given.
		/// </summary>
		public bool ClassSlowerEqual(DisabledFunctionalityParams functionalityParams, DevicePerformanceClass performanceClass)
		{
			if (functionalityParams != null && functionalityParams.classParams != null && functionalityParams.classParams.Length > 0)
			{
				foreach (DisabledClassParam classParam in functionalityParams.classParams)
				{
					if (ClassSlowerEqual(classParam.performanceClass))
					{
						return true;
					}
				}
				return false;
			}
			return ClassSlowerEqual(performanceClass);
		}

		/// <summary>
		/// Has every listener apply the current class's shaders again; without force nothing changes.
		/// </summary>
		public void SetShaders(bool force)
		{
			if (force && PerformanceClassChanged != null)
			{
				PerformanceClassChanged();
			}
		}
	}
}
