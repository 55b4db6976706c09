// Stand-in for the Unity engine's Object.Instantiate (no engine here): a deep copy of a GameObject's hierarchy in
// which references into the original's hierarchy point at the clone's matching objects.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.Events;

namespace UnityEngine
{
	public partial class Object
	{
		/// <summary>Clones the GameObject (or a component's GameObject, returning the clone's matching component) at the
		/// root of the active scene, keeping the original's activeSelf; an active clone wakes at once.</summary>
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			var go = original as GameObject ?? (original as Component).gameObject;
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			var root = Copy(go, null, map);
			root.name = go.name + "(Clone)";
			foreach (var pair in new List<KeyValuePair<object, object>>(map))
				if (pair.Key is Component c) CopyFields(c, pair.Value, c.GetType(), map);
			root.transform.localPosition = position;
			root.transform.rotation = rotation;
			root.SetActive(go.activeSelf);
			return (T)map[original];
		}

		// The objects and empty components; the root stays inactive until every field is copied.
		static GameObject Copy(GameObject o, Transform parent, Dictionary<object, object> map)
		{
			var c = new GameObject(o.name, o.transform.GetType()) { tag = o.tag, layer = o.layer };
			c.SetActive(parent != null && o.activeSelf);
			c.transform.SetParent(parent, false);
			map[o] = c;
			map[o.transform] = c.transform;
			foreach (var k in o.components)
				if (!(k is Transform)) map[k] = c.Attach(k.GetType());
			foreach (var t in o.transform.children) Copy(t.gameObject, c.transform, map);
			return c;
		}

		// Fields of the type and its bases, stopping at the engine's own bases (their state is the engine's).
		static void CopyFields(object from, object to, Type type, Dictionary<object, object> map)
		{
			if (from is Behaviour b) ((Behaviour)to).enabled = b.enabled;
			for (var t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsDefined(typeof(NonSerializedAttribute))) f.SetValue(to, CopyValue(f.GetValue(from), map));
		}

		// Hierarchy objects remapped; arrays, lists, [Serializable] classes and UnityEvents copied; anything else shared.
		static object CopyValue(object v, Dictionary<object, object> map)
		{
			if (v == null || v is ValueType || v is string || v is Delegate) return v;
			if (map.TryGetValue(v, out var copy)) return copy;
			var t = v.GetType();
			if (v is Array a)
			{
				var n = (Array)a.Clone();
				map[v] = n;
				if (!t.GetElementType().IsValueType)
					for (int i = 0; i < n.Length; i++) n.SetValue(CopyValue(a.GetValue(i), map), i);
				return n;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				var n = (IList)Activator.CreateInstance(t);
				map[v] = n;
				foreach (var e in (IList)v) n.Add(CopyValue(e, map));
				return n;
			}
			if (!(v is Object) && (v is UnityEvent || t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly))
			{
				var n = RuntimeHelpers.GetUninitializedObject(t);
				map[v] = n;
				CopyFields(v, n, t, map);
				return n;
			}
			return v;
		}
	}
}
