// Stand-in for the Unity engine: Instantiate's copy of a GameObject hierarchy with its components and serialized fields.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	/// <summary>
	/// All fields of a nested serializable class are copied below, private ones without
	/// SerializeField included, whereas Unity copies only public or SerializeField fields there
	/// too.
	/// </summary>
	internal static class Cloner
	{
		const BindingFlags Fields = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		static readonly Assembly engine = typeof(Object).Assembly;

		internal static GameObject Clone(GameObject source, Transform parent)
		{
			GameObject result = null;
			PlayerLoop.Deferred(() =>
			{
				Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
				result = Shell(source, parent, map, source.name + "(Clone)");
				foreach (KeyValuePair<object, object> pair in map.ToList())
					if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
				foreach (GameObject g in result.SubtreeWhere(g => g.Live)) g.Activated();
			});
			return result;
		}

		static GameObject Shell(GameObject source, Transform parent, Dictionary<object, object> map, string name)
		{
			GameObject copy = new GameObject(name, true, source.transform.GetType());
			copy.tag = source.tag;
			copy.layer = source.layer;
			if (!source.activeSelf) copy.SetActive(false);
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			copy.transform.SetParentInternal(parent);
			map[source] = copy;
			map[source.transform] = copy.transform;
			if (source.transform.GetType() != typeof(Transform)) CopyFields(source.transform, copy.transform, map);
			foreach (Component c in source.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component made = (Component)Activator.CreateInstance(c.GetType(), true);
				made.owner = copy;
				copy.components.Add(made);
				map[c] = made;
			}
			foreach (Transform child in source.transform.children.ToList())
				Shell(child.gameObject, copy.transform, map, child.name);
			return copy;
		}

		/// <summary>Engine components copy all their state; the game's copy what Unity serializes: public or [SerializeField] fields.</summary>
		static void CopyFields(object from, object to, Dictionary<object, object> map)
		{
			for (Type t = from.GetType(); t != null && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(Fields))
				{
					if (t == typeof(MonoBehaviour) && f.Name == "started") continue;
					if (t == typeof(Transform) || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
					if (t.Assembly != engine && !Serialized(f)) continue;
					if (f.IsInitOnly && t.Assembly != engine) continue;
					f.SetValue(to, Remap(f.GetValue(from), map, 0));
				}
		}

		static bool Serialized(FieldInfo f)
		{
			if (f.IsNotSerialized || f.IsStatic) return false;
			if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) return false;
			Type t = f.FieldType;
			if (t.IsGenericType && t.GetGenericTypeDefinition() != typeof(List<>)) return false;
			return !t.IsInterface;
		}

		static object Remap(object value, Dictionary<object, object> map, int depth)
		{
			if (value == null || value is string || value.GetType().IsPrimitive || value.GetType().IsEnum) return value;
			if (value is Object o) return map.TryGetValue(o, out object mapped) ? mapped : o;
			if (depth > 8) return value;
			Type type = value.GetType();
			if (value is Array array)
			{
				Array copy = Array.CreateInstance(type.GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++) copy.SetValue(Remap(array.GetValue(i), map, depth + 1), i);
				return copy;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList list = (IList)Activator.CreateInstance(type);
				foreach (object item in (IList)value) list.Add(Remap(item, map, depth + 1));
				return list;
			}
			if (type.IsValueType && type.Assembly == engine) return value;
			if (!type.IsSerializable || typeof(Delegate).IsAssignableFrom(type) || type.Assembly == typeof(object).Assembly) return value;
			if (map.TryGetValue(value, out object done)) return done;
			object clone = RuntimeHelpers.GetUninitializedObject(type);
			// Each reference-type object is copied once and the copy is reused through map, so two
			// fields sharing one plain serializable instance still share it in the clone; Unity,
			// without SerializeReference, serializes such an instance inline for each field,
			// giving each field its own copy.
			if (!type.IsValueType) map[value] = clone;
			for (Type t = type; t != null && t != typeof(object) && t != typeof(ValueType); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(Fields))
					f.SetValue(clone, Remap(f.GetValue(value), map, depth + 1));
			return clone;
		}
	}
}
