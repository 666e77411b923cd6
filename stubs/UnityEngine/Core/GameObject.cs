// Stand-in for the Unity engine: GameObject, its components, activation and messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool inScene;
		internal bool keepOnLoad;
		bool heardDestroy;
		/// <summary>Above 0 while a prefab asset is being built: objects made then are assets, outside the scene.</summary>
		internal static int assetDepth;
		bool isActive = true;
		Transform ownTransform;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, new Type[0]) { }
		public GameObject(string name, params Type[] components) : this(name, true, components) { }

		internal GameObject(string name, bool inScene, params Type[] types)
		{
			this.name = name;
			this.inScene = inScene && assetDepth == 0;
			Type transformType = types.FirstOrDefault(t => typeof(Transform).IsAssignableFrom(t)) ?? typeof(Transform);
			ownTransform = (Transform)Activator.CreateInstance(transformType, true);
			ownTransform.owner = this;
			this.components.Add(ownTransform);
			if (this.inScene) PlayerLoop.Register(this);
			foreach (Type t in types) if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
		}

		public Transform transform { get { return ownTransform; } }
		public GameObject gameObject { get { return this; } }
		/// <summary>
		/// Any string is accepted and there is no tag list; Unity throws for a tag that is not
		/// defined in its tag manager.
		/// </summary>
		public string tag { get; set; } = "Untagged";
		/// <summary>
		/// Any number is stored; Unity accepts only layers 0 to 31 and logs an error otherwise.
		/// </summary>
		public int layer { get; set; }
		public bool CompareTag(string t) { return tag == t; }

		public bool activeSelf { get { return isActive; } }
		public bool activeInHierarchy { get { return isActive && !destroyed && (ownTransform.parent == null || ownTransform.parent.gameObject.activeInHierarchy); } }
		/// <summary>The old property: reads whether the object is active in the hierarchy, sets it active.</summary>
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }
		internal bool Live { get { return inScene && activeInHierarchy; } }

		/// <summary>Activating calls Awake (the first time) and OnEnable on the subtree that becomes active; deactivating calls OnDisable.</summary>
		public void SetActive(bool value)
		{
			if (isActive == value || destroyed) return;
			List<GameObject> before = SubtreeWhere(g => g.Live);
			isActive = value;
			List<GameObject> after = SubtreeWhere(g => g.Live);
			if (value) { foreach (GameObject g in after) if (!before.Contains(g)) g.Activated(); }
			else { foreach (GameObject g in before) if (!after.Contains(g)) g.Deactivated(); }
		}

		internal List<GameObject> SubtreeWhere(Func<GameObject, bool> filter)
		{
			List<GameObject> list = new List<GameObject>();
			Collect(this, list, filter);
			return list;
		}
		static void Collect(GameObject g, List<GameObject> list, Func<GameObject, bool> filter)
		{
			if (filter(g)) list.Add(g);
			foreach (Transform child in g.transform.children.ToArray()) Collect(child.gameObject, list, filter);
		}

		internal void Activated()
		{
			foreach (Component c in components.ToArray()) PlayerLoop.ComponentLive(c);
		}
		internal void Deactivated()
		{
			foreach (Component c in components.ToArray())
			{
				if (c is Behaviour b && b.isEnabled && c.awoken) PlayerLoop.Send(c, "OnDisable");
				if (c is MonoBehaviour m) PlayerLoop.StopCoroutines(m, r => true);
			}
		}

		/// <summary>
		/// A second component marked DisallowMultipleComponent is still added here, where Unity
		/// refuses it.
		/// </summary>
		public Component AddComponent(Type type)
		{
			if (typeof(Transform).IsAssignableFrom(type)) return ownTransform;
			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (Type needed in new[] { req.m_Type0, req.m_Type1, req.m_Type2 })
					if (needed != null && GetComponent(needed) == null) AddComponent(needed);
			Component c = (Component)Activator.CreateInstance(type, true);
			c.owner = this;
			components.Add(c);
			if (Live) PlayerLoop.ComponentLive(c);
			return c;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		internal void RemoveComponent(Component c)
		{
			if (Live && c.awoken)
			{
				if (c is Behaviour b && b.isEnabled) PlayerLoop.Send(c, "OnDisable");
				PlayerLoop.Send(c, "OnDestroy");
			}
			if (c is MonoBehaviour m) { PlayerLoop.StopCoroutines(m, r => true); PlayerLoop.CancelInvoke(m, null); }
			components.Remove(c);
			c.destroyed = true;
		}

		internal override void DestroyNow()
		{
			if (destroyed) return;
			foreach (Transform child in ownTransform.children.ToArray()) child.gameObject.DestroyNow();
			SendDestroy(false);
			// Gone only once each has had its OnDestroy: there a component still reaches the others on its object.
			foreach (Component c in components) c.destroyed = true;
			ownTransform.SetParentInternal(null);
			ownTransform.destroyed = true;
			destroyed = true;
			PlayerLoop.Unregister(this);
		}

		/// <summary>OnDisable and OnDestroy to its behaviours (first to its children's, with children), once.</summary>
		internal void SendDestroy(bool children)
		{
			if (children) foreach (Transform child in ownTransform.children.ToArray()) child.gameObject.SendDestroy(true);
			if (heardDestroy) return;
			heardDestroy = true;
			bool live = Live;
			foreach (Component c in components.ToArray())
			{
				if (c is Transform) continue;
				if (live && c.awoken && c is Behaviour b && b.isEnabled) PlayerLoop.Send(c, "OnDisable");
				if (inScene && c.awoken) PlayerLoop.Send(c, "OnDestroy");
				if (c is MonoBehaviour m) { PlayerLoop.StopCoroutines(m, r => true); PlayerLoop.CancelInvoke(m, null); }
			}
		}

		static bool Matches(object c, Type type) { return c != null && type.IsInstanceOfType(c); }

		public Component GetComponent(Type type) { return components.FirstOrDefault(c => Matches(c, type)); }
		public T GetComponent<T>() { object c = GetComponent(typeof(T)); return c == null ? default(T) : (T)c; }
		public Component GetComponent(string type) { return components.FirstOrDefault(c => c.GetType().Name == type); }
		public Component[] GetComponents(Type type) { return components.Where(c => Matches(c, type)).ToArray(); }
		public T[] GetComponents<T>() { return components.Where(c => c is T).Cast<T>().ToArray(); }

		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
		{
			if (!includeInactive && !activeInHierarchy) return new Component[0];
			return SubtreeWhere(g => includeInactive || g.activeInHierarchy).SelectMany(g => g.GetComponents(type)).ToArray();
		}
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return GetComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray(); }
		public Component GetComponentInChildren(Type type) { return GetComponentsInChildren(type).FirstOrDefault(); }
		public Component GetComponentInChildren(Type type, bool includeInactive) { return GetComponentsInChildren(type, includeInactive).FirstOrDefault(); }
		public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>(false).FirstOrDefault(); }
		public T GetComponentInChildren<T>(bool includeInactive) { return GetComponentsInChildren<T>(includeInactive).FirstOrDefault(); }

		public Component[] GetComponentsInParent(Type type, bool includeInactive = false)
		{
			List<Component> list = new List<Component>();
			for (Transform t = ownTransform; t != null; t = t.parent)
				if (includeInactive || t.gameObject.activeInHierarchy) list.AddRange(t.gameObject.GetComponents(type));
			return list.ToArray();
		}
		public T[] GetComponentsInParent<T>() { return GetComponentsInParent<T>(false); }
		public T[] GetComponentsInParent<T>(bool includeInactive) { return GetComponentsInParent(typeof(T), includeInactive).Cast<T>().ToArray(); }
		public Component GetComponentInParent(Type type) { return GetComponentsInParent(type).FirstOrDefault(); }
		public T GetComponentInParent<T>() { return GetComponentsInParent<T>(false).FirstOrDefault(); }

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour && !c.destroyed) received |= PlayerLoop.SendWithValue(c, methodName, value);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
		public void BroadcastMessage(string methodName) { BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string methodName, object parameter) { BroadcastMessage(methodName, parameter, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string methodName, SendMessageOptions options) { BroadcastMessage(methodName, null, options); }
		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
		{
			bool received = false;
			foreach (GameObject g in SubtreeWhere(g => g.activeInHierarchy))
				foreach (Component c in g.components.ToArray())
					if (c is MonoBehaviour && !c.destroyed) received |= PlayerLoop.SendWithValue(c, methodName, parameter);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
		}

		/// <summary>Finds an active object by name, or by a path of names from a root object ("a/b").</summary>
		public static GameObject Find(string name)
		{
			if (name.Contains("/"))
			{
				string[] parts = name.TrimStart('/').Split(new[] { '/' }, 2);
				foreach (GameObject root in PlayerLoop.Roots())
					if (root.name == parts[0] && root.activeInHierarchy)
					{
						Transform found = root.transform.Find(parts[1]);
						if (found != null && found.gameObject.activeInHierarchy) return found.gameObject;
					}
				return null;
			}
			return PlayerLoop.SceneObjects().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}
		public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
		public static GameObject FindGameObjectWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
		/// <summary>
		/// A tag that is not defined gives an empty array here, and so null from
		/// FindGameObjectWithTag, unlike Unity, which throws.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) { return PlayerLoop.SceneObjects().Where(g => g.tag == tag && g.activeInHierarchy).ToArray(); }

		internal override Object CloneObject(Transform parent) { return Cloner.Clone(this, parent); }
	}
}
