/*
 * Static logging helpers over Unity's Debug console. DEBUG switches all output off, info messages
 * are filtered by LogLevel and warnings are not, and overloads taking an object prefix its runtime
 * type name.
 */
using UnityEngine;
using UnityEngine.Events;
using System;
using System.Runtime.Serialization.Formatters.Binary;

using System.Diagnostics;	// stack trace

using Object = UnityEngine.Object;
using Debug = UnityEngine.Debug;

namespace BRANODEX.Utils
{
	public class PMLogger : MonoBehaviour
	{
		
		#region EDITOR VARIABLES
		public static bool DEBUG = true;
		public static PMLogLevel LogLevel = PMLogLevel.NORMAL;
		#endregion
		
		#region CONSTS
		private const string logInfoString = "LOG INFO : ";
		private const string logWarnString = "LOG WARN : ";
		private const string colonString = " : ";
		#endregion
		

		// INFO
		public static void Log(string message)
		{
			if (!DEBUG) return;
			// A message without a level counts as NORMAL: it prints when LogLevel is NORMAL or
			// lower, the same test the level overload applies with NORMAL.
			if (LogLevel <= PMLogLevel.NORMAL) Debug.Log(logInfoString + message);
		}

		public static void Log(string message, PMLogLevel logLevel)
		{
			if (!DEBUG) return;
			// Prints when the message's level is at or above the configured LogLevel, comparing
			// the enum's underlying values.
			if (logLevel >= LogLevel) Debug.Log(logInfoString + message);
		}

		public static void Log(string message, Object scriptObject)
		{
			if (!DEBUG) return;
			if (LogLevel <= PMLogLevel.NORMAL)
			{
				if (scriptObject != null)
				{
					// A null object falls back to the plain message rather than failing on
					// GetType.
					Debug.Log(logInfoString + scriptObject.GetType() + colonString + message);
				}
				else
				{
					Debug.Log(logInfoString + message);
				}
			}
			
		}

		public static void Log(string message, PMLogLevel logLevel, Object scriptObject)
		{
			if (!DEBUG) return;
			if (logLevel >= LogLevel)
			{
				if (scriptObject != null)
				{
					Debug.Log(logInfoString + scriptObject.GetType() + colonString + message);
				}
				else
				{
					Debug.Log(logInfoString + message);
				}	
			}
		}
		




		// WARNING
		public static void LogWarning(string message)
		{
			if (!DEBUG) return;
			// Warnings skip the LogLevel filter and are muted only by DEBUG.
			Debug.LogWarning(logWarnString + message);
		}

		public static void LogWarning(string message, Object scriptObject)
		{
			if (!DEBUG) return;
			if (scriptObject != null)
			{
				Debug.LogWarning(logWarnString + scriptObject.GetType() + colonString + message);
			}
			else
			{
				Debug.LogWarning(logWarnString + message);	
			}
		}

		// STACK TRACE (enable for specific debugging if needed, beware of cluttering output logs!!!
		public static void LogStackTrace(string message)
		{
			if (!DEBUG) return;

			Debug.Log("-----------START STACK TRACE :: " + message + "--------------");

			// Captures the frames of the current thread, including this method's own frame, and
			// logs them as one entry between the start and end markers.
			var st = new StackTrace();    // whole stack
			Debug.Log("stack trace to string=" + st.ToString());

			Debug.Log("-----------END STACK TRACE-------------------------------------------");
		}
	}
}
