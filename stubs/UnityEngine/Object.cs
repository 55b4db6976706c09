// Stand-in for the Unity engine's UnityEngine.Object (no engine here): Unity's null semantics (a destroyed object
// equals null and converts to false), Destroy at the end of the frame, DontDestroyOnLoad and the Find functions.
using System.Collections.Generic;

namespace UnityEngine
{
	public partial class Object
	{
		static int lastId;
		internal readonly int id = ++lastId;
		internal bool destroyed;
		public virtual string name { get; set; }

		static bool Dead(Object o) => o is null || o.destroyed;
		public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || Dead(a) && Dead(b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => !Dead(o);
		public override bool Equals(object o) => base.Equals(o);
		public override int GetHashCode() => id;

		/// <summary>Destroys the object at the end of the frame, or t seconds (scaled time) later.</summary>
		public static void Destroy(Object obj, float t = 0)
		{
			if (!(obj is null)) Engine.destroyQueue.Add((obj, Engine.now + t));
		}

		public static void DestroyImmediate(Object obj) => Engine.DestroyNow(obj);

		public static void DontDestroyOnLoad(Object target)
		{
			var go = target as GameObject ?? (target as Component)?.gameObject;
			while (go.transform.parent != null) go = go.transform.parent.gameObject;
			go.keep = true;
		}

		/// <summary>Components on active objects, in creation order.</summary>
		static IEnumerable<T> Active<T>()
		{
			foreach (var go in Engine.objects.ToArray())
				if (go.activeInHierarchy)
					foreach (var c in go.components)
						if (c is T t) yield return t;
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			foreach (var t in Active<T>()) return t;
			return null;
		}

		public static T[] FindObjectsOfType<T>() where T : Object => new List<T>(Active<T>()).ToArray();
	}
}
