// Stand-in for the Unity engine's UnityEngine.Component, Behaviour, MonoBehaviour, Transform and RectTransform (no
// engine here). Transform composes positions only: position = parent position + localPosition.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public T[] GetComponents<T>() => gameObject.GetComponents<T>();
		public T GetComponentInChildren<T>(bool includeInactive = false) => gameObject.GetComponentInChildren<T>(includeInactive);
	}

	public class Behaviour : Component
	{
		bool on = true;
		// awoken: Awake ran; live: enabled and active in the hierarchy (OnEnable sent); started: Start ran.
		internal bool awoken, live, started;

		public bool enabled
		{
			get => on;
			set { on = value; if (awoken) Refresh(); }
		}

		/// <summary>Sends Awake on first activation, then OnEnable or OnDisable when the live state changes.</summary>
		internal void Refresh()
		{
			if (!awoken && gameObject.activeInHierarchy) { awoken = true; Engine.Send(this, "Awake"); }
			bool want = on && !destroyed && !gameObject.destroyed && gameObject.activeInHierarchy;
			if (want == live) return;
			live = want;
			Engine.Send(this, want ? "OnEnable" : "OnDisable");
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
		public Coroutine StartCoroutine(string methodName) => StartCoroutine((IEnumerator)Engine.Method(GetType(), methodName).Invoke(this, null));
		public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Engine.now + time));
	}

	public class Transform : Component
	{
		[NonSerialized] Transform p;
		[NonSerialized] internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion rotation = Quaternion.identity;

		public Transform parent { get => p; set => SetParent(value); }
		public Vector3 position
		{
			get => p == null ? localPosition : p.position + localPosition;
			set => localPosition = p == null ? value : value - p.position;
		}
		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];
		/// <summary>The direct child of that name, active or not.</summary>
		public Transform Find(string n) => children.Find(c => c.name == n);
		/// <summary>Moves along the world axes.</summary>
		public void Translate(float x, float y, float z) => localPosition += new Vector3(x, y, z);

		public void SetParent(Transform parent, bool worldPositionStays = true)
		{
			var world = position;
			bool was = gameObject.activeInHierarchy;
			p?.children.Remove(this);
			p = parent;
			parent?.children.Add(this);
			if (worldPositionStays) position = world;
			if (was != gameObject.activeInHierarchy) Engine.Refresh(gameObject);
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta = new Vector2(100, 100);
		/// <summary>Centred on the pivot, sized by sizeDelta.</summary>
		public Rect rect => new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y);
		/// <summary>Anchors at the parent's centre: the local position's x and y.</summary>
		public Vector2 anchoredPosition
		{
			get => localPosition;
			set => localPosition = new Vector3(value.x, value.y, localPosition.z);
		}
	}
}
