// Stand-in for the Unity engine: AndroidJavaClass/AndroidJavaObject (no Java VM here: calls print and return defaults).
using System;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		protected readonly string className;

		public AndroidJavaObject(string className, params object[] args) { this.className = className; }

		/// <summary>
		/// Calls only log and generic ones return default(T), while Unity invokes the Java method
		/// on Android.
		/// </summary>
		public void Call(string methodName, params object[] args) { Debug.Log("Java call (no Java VM): " + className + "." + methodName); }
		public T Call<T>(string methodName, params object[] args) { Call(methodName, args); return default(T); }
		public void CallStatic(string methodName, params object[] args) { Debug.Log("Java static call (no Java VM): " + className + "." + methodName); }
		public T CallStatic<T>(string methodName, params object[] args) { CallStatic(methodName, args); return default(T); }
		public T GetStatic<T>(string fieldName) { return default(T); }
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
