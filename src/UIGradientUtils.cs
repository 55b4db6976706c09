using UnityEngine;

/// <summary>
/// Geometry of UITextGradient: a point of the rect, turned about the rect's centre by the gradient's
/// angle, in the rect's 0..1 units; its y picks the colour.
/// </summary>
public static class UIGradientUtils
{
	public struct Matrix2x3
	{
		public float m00, m01, m02, m10, m11, m12;

		public Matrix2x3(float m00, float m01, float m02, float m10, float m11, float m12)
		{
			this.m00 = m00; this.m01 = m01; this.m02 = m02;
			this.m10 = m10; this.m11 = m11; this.m12 = m12;
		}

		public static Vector2 operator *(Matrix2x3 m, Vector2 v)
		{
			return new Vector2(m.m00 * v.x + m.m01 * v.y + m.m02, m.m10 * v.x + m.m11 * v.y + m.m12);
		}
	}

	// Corners of a quad in vertex order: top left, top right, bottom right, bottom left.
	public static readonly Vector2[] VerticePositions = { new Vector2(0, 1), new Vector2(1, 1), new Vector2(1, 0), new Vector2(0, 0) };

	public static Vector2 RotationDir(float angle)
	{
		float rad = angle * Mathf.Deg2Rad;
		return new Vector2(Mathf.Cos(rad), Mathf.Sin(rad));
	}

	/// <summary>
	/// Maps p to (dir · q, dir⊥ · q) + (0.5, 0.5), where q = (p - centre) / size: at angle 0 a point keeps
	/// its place, at 180 top and bottom swap.
	/// </summary>
	public static Matrix2x3 LocalPositionMatrix(Rect rect, Vector2 dir)
	{
		float xCos = dir.x / rect.width, ySin = dir.y / rect.height;
		float xSin = dir.y / rect.width, yCos = dir.x / rect.height;
		Vector2 c = rect.center;
		return new Matrix2x3(xCos, ySin, 0.5f - xCos * c.x - ySin * c.y, -xSin, yCos, 0.5f + xSin * c.x - yCos * c.y);
	}
}
