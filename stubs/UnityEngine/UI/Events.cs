// Stand-in for the Unity engine: UnityEngine.Events (UnityAction delegates and UnityEvent listener lists).
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);
	public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

	/// <summary>
	/// Listeners added at run time. They are kept beside the event rather than in a field, so an
	/// Instantiate copy of a component starts with none, as runtime listeners are not serialized.
	/// Invoke calls a snapshot, so a listener may add or remove listeners while it runs.
	/// </summary>
	[Serializable]
	public abstract class UnityEventBase
	{
		static readonly ConditionalWeakTable<UnityEventBase, List<Delegate>> listeners = new ConditionalWeakTable<UnityEventBase, List<Delegate>>();

		internal List<Delegate> Calls { get { return listeners.GetOrCreateValue(this); } }
		internal void Add(Delegate call) { if (call != null) Calls.Add(call); }
		internal void Remove(Delegate call) { List<Delegate> calls = Calls; int i = calls.LastIndexOf(call); if (i >= 0) calls.RemoveAt(i); }
		internal Delegate[] Snapshot() { return Calls.ToArray(); }

		public void RemoveAllListeners() { Calls.Clear(); }
	}

	[Serializable]
	public class UnityEvent : UnityEventBase
	{
		public void AddListener(UnityAction call) { Add(call); }
		public void RemoveListener(UnityAction call) { Remove(call); }
		public void Invoke() { foreach (Delegate d in Snapshot()) ((UnityAction)d)(); }
	}

	[Serializable]
	public class UnityEvent<T0> : UnityEventBase
	{
		public void AddListener(UnityAction<T0> call) { Add(call); }
		public void RemoveListener(UnityAction<T0> call) { Remove(call); }
		public void Invoke(T0 arg0) { foreach (Delegate d in Snapshot()) ((UnityAction<T0>)d)(arg0); }
	}
}
