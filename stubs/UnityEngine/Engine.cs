// Stand-in for the Unity engine's player loop (no engine here): the host's Engine class runs frames of a fixed
// 0.02 s (scaled by Time.timeScale): Start, 2D triggers, Update, Invoke, coroutines, then the end-of-frame work
// (WaitForEndOfFrame, destruction, a scene load); also the coroutine yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Engine
	{
		internal const double Eps = 1e-4;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<(Object obj, double due)> destroyQueue = new List<(Object, double)>();
		internal static readonly List<(MonoBehaviour mb, string method, double due)> invokes = new List<(MonoBehaviour, string, double)>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		internal static double now;
		static int frame;

		/// <summary>Drops every object (DontDestroyOnLoad ones too) without messages and restores the start state.</summary>
		public static void Reset()
		{
			foreach (var go in objects)
			{
				go.destroyed = true;
				foreach (var c in go.components) c.destroyed = true;
			}
			objects.Clear();
			destroyQueue.Clear();
			invokes.Clear();
			coroutines.Clear();
			touching.Clear();
			now = frame = 0;
			Time.time = Time.deltaTime = 0;
			Time.timeScale = 1;
			PlayerPrefs.DeleteAll();
			Input.pressed.Clear();
			Input.down.Clear();
			Input.mousePosition = default;
			Screen.width = 1920;
			Screen.height = 1080;
			SceneManager.Reset();
			Handheld.VibrateCount = 0;
		}

		/// <summary>Input.GetKeyDown(key) is true during the next frame only.</summary>
		public static void PressKey(KeyCode key) => Input.pressed.Add(key);

		/// <summary>Runs the frames of that many seconds at 0.02 s a frame, whatever the time scale.</summary>
		public static void Run(float seconds)
		{
			for (int n = (int)Math.Ceiling(seconds / 0.02 - Eps); n > 0; n--) Frame();
		}

		public static void Frame()
		{
			frame++;
			Time.deltaTime = 0.02f * Time.timeScale;
			now += Time.deltaTime;
			Time.time = (float)now;
			Input.down = Input.pressed;
			Input.pressed = new HashSet<KeyCode>();
			var scripts = new List<MonoBehaviour>();
			foreach (var go in objects)
				foreach (var c in go.components)
					if (c is MonoBehaviour m) scripts.Add(m);
			// As in Unity's player loop, Start comes before the physics step (the scripts fill their lists in Start).
			foreach (var m in scripts)
				if (m.live && !m.started) { m.started = true; Send(m, "Start"); }
			Triggers();
			foreach (var m in scripts)
				if (m.live && m.started) Send(m, "Update");
			foreach (var i in invokes.ToArray())
				if (i.mb.destroyed || now >= i.due - Eps)
				{
					invokes.Remove(i);
					if (!i.mb.destroyed) Send(i.mb, i.method);
				}
			Resume(false);
			Resume(true);
			foreach (var d in destroyQueue.ToArray())
				if (now >= d.due - Eps) { destroyQueue.Remove(d); DestroyNow(d.obj); }
			SceneManager.EndOfFrame();
			Input.down.Clear();
		}

		/// <summary>A message method by name on the type or a base type, private or public (cached).</summary>
		internal static MethodInfo Method(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out var m)) return m;
			for (var t = type; m == null && t != null; t = t.BaseType)
				m = Array.Find(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly), x => x.Name == name);
			return methods[(type, name)] = m;
		}

		/// <summary>Calls the message if the behaviour has it; an exception is logged and the frame goes on, as in Unity.</summary>
		internal static void Send(Behaviour b, string name, object arg = null)
		{
			var m = Method(b.GetType(), name);
			if (m == null) return;
			try { m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { arg }); }
			catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
		}

		static void SendAll(GameObject go, string name, object arg)
		{
			foreach (var c in go.components.ToArray())
				if (c is MonoBehaviour m) Send(m, name, arg);
		}

		/// <summary>Awake/OnEnable/OnDisable over an object and its children after its active state changed.</summary>
		internal static void Refresh(GameObject go)
		{
			foreach (var c in go.components.ToArray())
				if (c is Behaviour b && !go.destroyed) b.Refresh();
			if (!go.activeInHierarchy) coroutines.RemoveAll(c => c.owner.gameObject == go);
			foreach (var t in go.transform.children.ToArray())
				if (t.gameObject.activeSelf) Refresh(t.gameObject);
		}

		static void Collect(GameObject go, List<GameObject> all)
		{
			all.Add(go);
			foreach (var t in go.transform.children) Collect(t.gameObject, all);
		}

		/// <summary>OnDisable, then OnDestroy on behaviours that were ever active; a GameObject takes its children along.</summary>
		internal static void DestroyNow(Object o)
		{
			if (o is null || o.destroyed) return;
			var all = new List<GameObject>();
			if (o is GameObject go) Collect(go, all);
			var parts = new List<Component>();
			if (o is Component k) parts.Add(k);
			foreach (var g in all) parts.AddRange(g.components);
			foreach (var c in parts)
				if (c is Behaviour b && b.live) { b.live = false; Send(b, "OnDisable"); }
			foreach (var c in parts)
				if (c is Behaviour b && b.awoken) Send(b, "OnDestroy");
			foreach (var c in parts) c.destroyed = true;
			foreach (var g in all) { g.destroyed = true; objects.Remove(g); }
			if (o is GameObject root) root.transform.parent?.children.Remove(root.transform);
			else if (o is Component part) part.gameObject.components.Remove(part);
			o.destroyed = true;
		}

		/// <summary>Destroys every root object not kept by DontDestroyOnLoad (and what their OnDestroy spawns).</summary>
		internal static void Unload()
		{
			for (GameObject go; (go = objects.Find(g => !g.keep && g.transform.parent == null)) != null;) DestroyNow(go);
		}

		// 2D triggers: circles of live colliders on different objects overlap when their centres are closer than the radii.
		static void Triggers()
		{
			var live = new List<Collider2D>();
			foreach (var go in objects)
				foreach (var c in go.components)
					if (c is Collider2D k && k.live) live.Add(k);
			var next = new HashSet<(Collider2D, Collider2D)>();
			for (int i = 0; i < live.Count; i++)
				for (int j = i + 1; j < live.Count; j++)
				{
					Collider2D a = live[i], b = live[j];
					if (a.gameObject != b.gameObject && Vector2.Distance(a.transform.position, b.transform.position) < a.radius + b.radius)
						next.Add((a, b));
				}
			foreach (var (a, b) in touching)
				if (!next.Contains((a, b)))
				{
					if (a.live) SendAll(a.gameObject, "OnTriggerExit2D", b);
					if (b.live) SendAll(b.gameObject, "OnTriggerExit2D", a);
				}
			foreach (var (a, b) in next)
				if (!touching.Contains((a, b)))
				{
					SendAll(a.gameObject, "OnTriggerEnter2D", b);
					SendAll(b.gameObject, "OnTriggerEnter2D", a);
				}
			touching = next;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var c = new Coroutine { owner = owner, routine = routine };
			coroutines.Add(c);
			Step(c);
			return c;
		}

		/// <summary>Runs a coroutine to its next yield and notes what it waits for.</summary>
		static void Step(Coroutine c)
		{
			try
			{
				if (c.routine.MoveNext())
				{
					c.wait = c.routine.Current;
					c.frame = frame;
					if (c.wait is WaitForSeconds w) c.until = now + w.seconds;
					return;
				}
			}
			catch (Exception e) { Debug.LogError(e); }
			coroutines.Remove(c);
		}

		static void Resume(bool endOfFrame)
		{
			foreach (var c in coroutines.ToArray())
			{
				if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) coroutines.Remove(c);
				if (!coroutines.Contains(c) || (c.wait is WaitForEndOfFrame) != endOfFrame) continue;
				if (endOfFrame || c.frame < frame && (c.wait is WaitForSeconds ? now >= c.until - Eps : !(c.wait is WaitUntil u) || u.predicate()))
					Step(c);
			}
		}
	}

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal object wait;
		internal int frame;
		internal double until;
	}

	/// <summary>Waits on scaled time.</summary>
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public sealed class WaitUntil
	{
		internal readonly Func<bool> predicate;
		public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
	}
}
