// Stand-in for the Unity engine's 2D physics (no engine here): every Collider2D is a trigger circle of `radius`
// around transform.position (the engine's frame sends the trigger messages); RaycastAll tests a point.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider2D : Behaviour
	{
		public float radius = 0.5f;
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public static class Physics2D
	{
		/// <summary>The active colliders whose circle holds origin's x,y, except those on layer 2 (Ignore Raycast).</summary>
		public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction)
		{
			var hits = new List<RaycastHit2D>();
			foreach (var c in Object.FindObjectsOfType<Collider2D>())
				if (c.live && c.gameObject.layer != 2 && Vector2.Distance(c.transform.position, origin) <= c.radius)
					hits.Add(new RaycastHit2D { collider = c });
			return hits.ToArray();
		}
	}
}
