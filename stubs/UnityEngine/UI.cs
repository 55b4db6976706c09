// Stand-in for the Unity engine's UnityEngine.UI (no engine here): Graphic, Text, Image, Button, ScrollRect, VertexHelper,
// BaseMeshEffect, and UnityEngine.UIVertex. Nothing is drawn: SetVerticesDirty builds the graphic's quad (one quad for
// its whole rect) at once and keeps it, after the object's mesh effects, in Graphic.vertices.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine
{
	// Unity keeps the colour as a Color32; a Color here takes the same `color *= Color` the scripts write.
	public struct UIVertex
	{
		public Vector3 position;
		public Color color;
	}
}

namespace UnityEngine.UI
{
	public abstract class Graphic : MonoBehaviour
	{
		public Color color = Color.white;
		// The quad of the last SetVerticesDirty (top left, top right, bottom right, bottom left, as a glyph's quad), after
		// the object's mesh effects.
		public List<UIVertex> vertices = new List<UIVertex>();
		public RectTransform rectTransform => transform as RectTransform ?? GetComponent<RectTransform>();

		public void SetVerticesDirty()
		{
			Rect r = rectTransform.rect;
			VertexHelper vh = new VertexHelper();
			foreach (Vector2 p in new[] { new Vector2(r.xMin, r.yMax), r.max, new Vector2(r.xMax, r.yMin), r.min })
				vh.AddVert(new UIVertex { position = p, color = color });
			foreach (BaseMeshEffect effect in GetComponents<BaseMeshEffect>())
				effect.ModifyMesh(vh);
			vertices = vh.verts;
		}
	}

	public class Text : Graphic
	{
		public string text = "";
	}

	public class Image : Graphic { }

	public class VertexHelper
	{
		internal List<UIVertex> verts = new List<UIVertex>();
		public int currentVertCount => verts.Count;
		public void AddVert(UIVertex v) => verts.Add(v);
		public void PopulateUIVertex(ref UIVertex vertex, int i) => vertex = verts[i];
		public void SetUIVertex(UIVertex vertex, int i) => verts[i] = vertex;
	}

	public abstract class BaseMeshEffect : MonoBehaviour
	{
		public Graphic graphic => GetComponent<Graphic>();
		public abstract void ModifyMesh(VertexHelper vh);
	}

	public class Button : MonoBehaviour
	{
		public class ButtonClickedEvent : UnityEvent { }
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
		public bool interactable = true;
	}

	public class ScrollRect : MonoBehaviour
	{
		public bool inertia = true;
		public float horizontalNormalizedPosition;
	}
}
