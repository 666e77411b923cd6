// Stand-in for the Unity engine: the player loop that plays the host's part (messages, frames, coroutines, Invoke, scenes).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	internal static class PlayerLoop
	{
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<string, MethodInfo[]> methodCache = new Dictionary<string, MethodInfo[]>();
		static readonly List<Component> deferred = new List<Component>();
		static int deferDepth;
		static float fixedAccumulator;
		static string pendingScene;
		static bool pendingAdditive;
		internal static bool InFrame;
		internal static int Frame;

		class Invocation { public MonoBehaviour Owner; public string Method; public float Due; public float Repeat; }

		internal static void Register(GameObject g) { objects.Add(g); }
		internal static void Unregister(GameObject g) { objects.Remove(g); }
		internal static List<GameObject> SceneObjects() { return objects.Where(g => !g.destroyed).ToList(); }
		internal static IEnumerable<GameObject> Roots() { return SceneObjects().Where(g => g.transform.parent == null); }

		internal static IEnumerable<Object> FindObjects(Type type)
		{
			List<GameObject> active = SceneObjects().Where(g => g.activeInHierarchy).ToList();
			if (type == typeof(GameObject) || type == typeof(Object)) return active.Cast<Object>();
			return active.SelectMany(g => g.components.Where(c => !c.destroyed && type.IsInstanceOfType(c))).Cast<Object>();
		}

		/// <summary>Runs build with Awake/OnEnable held back until it returns, as a scene or a clone gets its fields before Awake.</summary>
		internal static void Deferred(Action build)
		{
			deferDepth++;
			try { build(); }
			finally
			{
				if (--deferDepth == 0)
				{
					List<Component> list = deferred.ToList();
					deferred.Clear();
					foreach (Component c in list) ComponentLive(c);
				}
			}
		}

		/// <summary>A component that became live: Awake the first time, then OnEnable when it is an enabled behaviour.</summary>
		internal static void ComponentLive(Component c)
		{
			if (deferDepth > 0) { if (!deferred.Contains(c)) deferred.Add(c); return; }
			if (c.destroyed || c.owner == null || !c.owner.Live) return;
			if (!c.awoken) { c.awoken = true; Send(c, "Awake"); }
			if (c is Behaviour b && b.isEnabled && !c.destroyed && c.owner.Live) Send(c, "OnEnable");
		}

		static MethodInfo[] Methods(Type type, string name)
		{
			string key = type.AssemblyQualifiedName + "|" + name;
			if (methodCache.TryGetValue(key, out MethodInfo[] found)) return found;
			List<MethodInfo> list = new List<MethodInfo>();
			for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					if (m.Name == name && !m.IsGenericMethodDefinition && !list.Any(x => x.GetBaseDefinition() == m.GetBaseDefinition() && Same(x, m)))
						list.Add(m);
			return methodCache[key] = list.ToArray();
		}
		static bool Same(MethodInfo a, MethodInfo b)
		{
			return a.GetParameters().Select(p => p.ParameterType).SequenceEqual(b.GetParameters().Select(p => p.ParameterType));
		}

		/// <summary>Calls the parameterless message method of that name, at any access level; false when there is none.</summary>
		internal static bool Send(Object c, string name)
		{
			MethodInfo m = Methods(c.GetType(), name).FirstOrDefault(x => x.GetParameters().Length == 0);
			if (m == null) return false;
			object result = Call(c, m, new object[0]);
			if (result is IEnumerator routine && c is MonoBehaviour mb) StartCoroutine(mb, routine, name);
			return true;
		}

		/// <summary>SendMessage: a method taking the value, else a parameterless one.</summary>
		internal static bool SendWithValue(Component c, string name, object value)
		{
			MethodInfo[] ms = Methods(c.GetType(), name);
			MethodInfo m = ms.FirstOrDefault(x => x.GetParameters().Length == 1 && (value == null ? !x.GetParameters()[0].ParameterType.IsValueType : x.GetParameters()[0].ParameterType.IsInstanceOfType(value)))
				?? ms.FirstOrDefault(x => x.GetParameters().Length == 0);
			if (m == null) return false;
			object result = Call(c, m, m.GetParameters().Length == 0 ? new object[0] : new[] { value });
			if (result is IEnumerator routine && c is MonoBehaviour mb) StartCoroutine(mb, routine, name);
			return true;
		}

		internal static object Invoke(Component c, string name, object[] args, bool logMissing)
		{
			MethodInfo m = Methods(c.GetType(), name).FirstOrDefault(x => x.GetParameters().Length == args.Length);
			if (m == null) { if (logMissing) Debug.LogError("Trying to Invoke method: " + c.GetType().Name + "." + name + " couldn't be called."); return null; }
			return Call(c, m, args);
		}

		static object Call(object target, MethodInfo m, object[] args)
		{
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); return null; }
		}

		// ---- coroutines ----
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (routine == null) return null;
			if (owner.owner == null || !owner.owner.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { Owner = owner, Routine = routine, MethodName = methodName };
			c.Stack.Push(routine);
			coroutines.Add(c);
			Step(c);
			return c;
		}

		internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
		{
			foreach (Coroutine c in coroutines.Where(c => c.Owner == (object)owner && which(c)).ToList()) { c.Done = true; coroutines.Remove(c); }
		}

		static void Step(Coroutine c)
		{
			c.LastStep = Frame;
			c.Wait = null;
			while (!c.Done)
			{
				IEnumerator top = c.Stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); more = false; c.Stack.Clear(); }
				if (!more)
				{
					if (c.Stack.Count > 0) c.Stack.Pop();
					if (c.Stack.Count == 0) { c.Done = true; coroutines.Remove(c); }
					continue;
				}
				object y = top.Current;
				if (y is WaitForSeconds ws) { c.Wait = ws; c.Until = Time.time + ws.seconds; return; }
				if (y is WaitForSecondsRealtime wr) { c.Wait = wr; c.Until = Time.realtimeSinceStartup + wr.seconds; return; }
				if (y is CustomYieldInstruction || y is Coroutine || y is WWW || y is WaitForEndOfFrame || y is WaitForFixedUpdate) { c.Wait = y; return; }
				if (y is IEnumerator nested) { c.Stack.Push(nested); continue; }
				return;
			}
		}

		static void ResumeCoroutines(Func<Coroutine, bool> ready)
		{
			foreach (Coroutine c in coroutines.ToList())
			{
				// Coroutines whose owner is inactive or destroyed are only skipped and stay in the
				// list, so one on an inactive object resumes once the object is active again,
				// while Unity stops the coroutines of a deactivated object.
				if (c.Done || c.Owner.destroyed || c.Owner.owner == null || !c.Owner.owner.activeInHierarchy) continue;
				if (ready(c)) Step(c);
			}
		}

		static bool ReadyAfterUpdate(Coroutine c)
		{
			if (c.LastStep == Frame && !(c.Wait is Coroutine) && !(c.Wait is WWW) && !(c.Wait is CustomYieldInstruction)) return false;
			switch (c.Wait)
			{
				case null: return true;
				case WaitForSeconds _: return Time.time >= c.Until;
				case WaitForSecondsRealtime _: return Time.realtimeSinceStartup >= c.Until;
				case Coroutine other: return other.Done;
				case WWW www: return www.isDone;
				case CustomYieldInstruction custom: return !custom.keepWaiting;
				default: return false;
			}
		}

		// ---- Invoke ----
		internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
		{
			invokes.Add(new Invocation { Owner = owner, Method = method, Due = Time.time + time, Repeat = repeat });
		}
		internal static void CancelInvoke(MonoBehaviour owner, string method) { invokes.RemoveAll(i => i.Owner == (object)owner && (method == null || i.Method == method)); }
		internal static bool IsInvoking(MonoBehaviour owner, string method) { return invokes.Any(i => i.Owner == (object)owner && (method == null || i.Method == method)); }

		static void RunInvokes()
		{
			foreach (Invocation i in invokes.ToList())
			{
				if (!invokes.Contains(i) || Time.time < i.Due) continue;
				if (i.Owner.destroyed) { invokes.Remove(i); continue; }
				if (i.Repeat >= 0f) i.Due += Mathf.Max(i.Repeat, 0.0001f); else invokes.Remove(i);
				if (i.Owner.owner.activeInHierarchy) Invoke(i.Owner, i.Method, new object[0], true);
			}
		}

		// ---- destroy and scenes ----
		internal static void ScheduleDestroy(Object obj, float delay)
		{
			// Outside RunFrame, as in a test or a scene builder, a Destroy with no delay takes
			// effect at once, while Unity waits for the end of the frame.
			if (!InFrame && delay <= 0f) { obj.DestroyNow(); return; }
			destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
		}

		internal static void RequestScene(string name, bool additive)
		{
			if (!InFrame) { LoadScene(name, additive); return; }
			pendingScene = name; pendingAdditive = additive;
		}

		static void LoadScene(string name, bool additive)
		{
			if (!Host.Scenes.TryGetValue(name, out Action build))
			{
				Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			if (!additive)
			{
				// Each behaviour of the scene has its OnDestroy before any object of it is gone: there it still reaches the others.
				List<GameObject> gone = Roots().Where(r => !r.keepOnLoad).ToList();
				foreach (GameObject root in gone) root.SendDestroy(true);
				foreach (GameObject root in gone) root.DestroyNow();
			}
			Application.loadedLevelName = name;
			Time.levelLoadTime = Time.time;
			Deferred(build);
			SceneManagement.SceneManager.Loaded(name, additive);
		}

		// ---- the frame ----
		static IEnumerable<MonoBehaviour> LiveBehaviours()
		{
			return SceneObjects().Where(g => g.Live).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList()
				.Where(b => !b.destroyed && b.awoken && b.isActiveAndEnabled);
		}

		static void RunStarts()
		{
			for (int pass = 0; pass < 10; pass++)
			{
				List<MonoBehaviour> pending = LiveBehaviours().Where(b => !b.started).ToList();
				if (pending.Count == 0) return;
				foreach (MonoBehaviour b in pending)
					if (!b.started && !b.destroyed && b.isActiveAndEnabled) { b.started = true; Send(b, "Start"); }
			}
		}

		static void Broadcast(string message)
		{
			foreach (MonoBehaviour b in LiveBehaviours().ToList())
				if (b.started && !b.destroyed && b.isActiveAndEnabled) Send(b, message);
		}

		/// <summary>OnApplicationPause(paused) to every active behaviour, as when the app goes to the background and back.</summary>
		internal static void SendApplicationPause(bool paused)
		{
			foreach (MonoBehaviour b in LiveBehaviours().ToList())
				if (!b.destroyed && b.isActiveAndEnabled) SendWithValue(b, "OnApplicationPause", paused);
		}

		static GameObject mouseDownOn;

		/// <summary>
		/// The first finger stands for the mouse: where it begins on a collider that object gets OnMouseDown, where it
		/// ends that object gets OnMouseUp, and OnMouseUpAsButton when the finger is still over it.
		/// </summary>
		static void SendMouseMessages()
		{
			// Only touches of finger 0 drive these messages, so a mouse button held with
			// Host.SetKey sends none, and OnMouseDrag, OnMouseEnter, OnMouseOver and OnMouseExit
			// never come, unlike Unity, which sends them from the mouse.
			foreach (Touch t in Input.touches)
			{
				if (t.fingerId != 0) continue;
				if (t.phase == TouchPhase.Began)
				{
					mouseDownOn = MouseHit(t.position);
					if (mouseDownOn != null) mouseDownOn.SendMessage("OnMouseDown", SendMessageOptions.DontRequireReceiver);
				}
				else if ((t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled) && mouseDownOn != null)
				{
					GameObject down = mouseDownOn;
					mouseDownOn = null;
					down.SendMessage("OnMouseUp", SendMessageOptions.DontRequireReceiver);
					if (t.phase == TouchPhase.Ended && down != null && MouseHit(t.position) == down)
						down.SendMessage("OnMouseUpAsButton", SendMessageOptions.DontRequireReceiver);
				}
			}
		}

		/// <summary>The object whose collider is nearest under the screen point, through the enabled cameras.</summary>
		static GameObject MouseHit(Vector2 point)
		{
			foreach (Camera cam in Camera.allCameras)
			{
				Vector3 origin = cam.ScreenToWorldPoint(new Vector3(point.x, point.y, cam.nearClipPlane));
				Vector3 direction = cam.ScreenToWorldPoint(new Vector3(point.x, point.y, cam.nearClipPlane + 1f)) - origin;
				if (Physics.Raycast(new Ray(origin, direction), out RaycastHit hit, cam.farClipPlane)) return hit.collider.gameObject;
			}
			return null;
		}

		internal static void RunFrame()
		{
			InFrame = true;
			try
			{
				Frame++;
				Time.BeginFrame();
				Input.BeginFrame();
				RunStarts();
				SendMouseMessages();
				fixedAccumulator += Time.deltaTime;
				while (fixedAccumulator >= Time.fixedDeltaTime * 0.999f && Time.fixedDeltaTime > 0f)
				{
					fixedAccumulator -= Time.fixedDeltaTime;
					Time.inFixedStep = true;
					try
					{
						Broadcast("FixedUpdate");
						Physics.Simulate(Time.fixedDeltaTime);
						ResumeCoroutines(c => c.Wait is WaitForFixedUpdate);
					}
					finally { Time.inFixedStep = false; }
				}
				RunStarts();
				Broadcast("Update");
				RunInvokes();
				ResumeCoroutines(ReadyAfterUpdate);
				RunStarts();
				Broadcast("LateUpdate");
				GUI.BeginFrame();
				// OnGUI runs once per frame here, while Unity calls it several times a frame, once
				// for each GUI event such as layout and repaint.
				Broadcast("OnGUI");
				GUI.EndFrame();
				ResumeCoroutines(c => c.Wait is WaitForEndOfFrame);
				foreach (KeyValuePair<Object, float> d in destroyQueue.ToList())
					if (Time.time >= d.Value) { destroyQueue.Remove(d); d.Key.DestroyNow(); }
			}
			finally { InFrame = false; }
			if (pendingScene != null)
			{
				string scene = pendingScene; pendingScene = null;
				LoadScene(scene, pendingAdditive);
			}
		}

		/// <summary>Forgets every object, coroutine and timer: a fresh host, for tests.</summary>
		internal static void Reset()
		{
			foreach (GameObject g in Roots().ToList()) g.DestroyNow();
			objects.Clear(); coroutines.Clear(); invokes.Clear(); destroyQueue.Clear(); deferred.Clear();
			deferDepth = 0; fixedAccumulator = 0f; pendingScene = null; Frame = 0; mouseDownOn = null;
		}
	}
}
