// Stand-in for the Unity engine's UnityEngine.GameObject (no engine here): name, tag, layer, active state, components
// and the lookups over active objects.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool keep;
		public string tag = "Untagged";
		public int layer;
		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; }
		public GameObject gameObject => this;
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		/// <summary>A new active object in the active scene; its transform is a RectTransform when that type is given.</summary>
		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			Engine.objects.Add(this);
			transform = (Transform)Attach(Array.IndexOf(components, typeof(RectTransform)) >= 0 ? typeof(RectTransform) : typeof(Transform));
			foreach (var t in components) if (!typeof(Transform).IsAssignableFrom(t)) Attach(t);
		}

		internal Component Attach(Type t)
		{
			var c = (Component)Activator.CreateInstance(t, true);
			c.gameObject = this;
			components.Add(c);
			(c as Behaviour)?.Refresh();
			return c;
		}

		public T AddComponent<T>() where T : Component => (T)Attach(typeof(T));

		public void SetActive(bool value)
		{
			if (activeSelf == value) return;
			bool was = activeInHierarchy;
			activeSelf = value;
			if (was != activeInHierarchy) Engine.Refresh(this);
		}

		public T GetComponent<T>()
		{
			foreach (var c in components) if (c is T t) return t;
			return default;
		}

		public T[] GetComponents<T>()
		{
			var list = new List<T>();
			foreach (var c in components) if (c is T t) list.Add(t);
			return list.ToArray();
		}

		/// <summary>Self first, then the children depth-first; active objects only unless includeInactive.</summary>
		public T GetComponentInChildren<T>(bool includeInactive = false)
		{
			if (!includeInactive && !activeInHierarchy) return default;
			var found = GetComponent<T>();
			foreach (var child in transform.children)
				if (found == null) found = child.gameObject.GetComponentInChildren<T>(includeInactive);
			return found;
		}

		public static GameObject Find(string name) => Engine.objects.Find(go => go.activeInHierarchy && go.name == name);

		public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.Find(go => go.activeInHierarchy && go.tag == tag);

		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.FindAll(go => go.activeInHierarchy && go.tag == tag).ToArray();
	}
}
