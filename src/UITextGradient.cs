using UnityEngine;
using UnityEngine.UI;

[AddComponentMenu("UI/Effects/Text Gradient")]
public class UITextGradient : BaseMeshEffect
{
	#region [====Variables====]

	[Range(-180,180)]
	public float m_angle = 0.0f;		// Gradient angle
	public Color m_color1 = Color.white;
	public Color m_color2 = Color.white;

	#endregion

	public override void ModifyMesh( VertexHelper vh)
	{
		if(this.enabled)
		{
			Rect rect = graphic.rectTransform.rect;

			Vector2 dir = UIGradientUtils.RotationDir(m_angle);							// Calculate gradient's direction using angle
			UIGradientUtils.Matrix2x3 localPositionMatrix = UIGradientUtils.LocalPositionMatrix(new Rect(0,0,1,1),dir);		// Create local position matrix

			UIVertex vertex = new UIVertex();
			for(int i=0;i<vh.currentVertCount;i++)
			{
				vh.PopulateUIVertex(ref vertex,i);
				// Vertices are taken four per quad, so i % 4 picks the corner; with the unit rect,
				// each quad gets the whole gradient on its own.
				Vector2 position = UIGradientUtils.VerticePositions[i % 4];					// Corner ID of each vertice
				Vector2 localPosition = localPositionMatrix * position;						// Vertice's local position
				// Multiplies, so the text's own vertex colour still tints the result; a local y of
				// 1 gives m_color1 and 0 gives m_color2.
				vertex.color *= Color.Lerp(m_color2,m_color1,localPosition.y);	// Calculate & set final color
				vh.SetUIVertex(vertex,i);
			}
		}
	}
}
