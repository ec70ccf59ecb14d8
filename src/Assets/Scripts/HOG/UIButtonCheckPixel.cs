using UnityEngine;

// A button that takes a click only on the pixels of its sprite that are at least pointOnSprite/255 opaque.
public class UIButtonCheckPixel : UIButton
{
	public int pointOnSprite = 10;
	
	public override void OnInput(ref POINTER_INFO ptr)
	{
		if (pointOnSprite > 0 && m_spriteMesh != null)
		{
			Vector2 pos = new Vector2(frameInfo.uvs.xMin * sizeUnitsPerUV.x + ptr.hitInfo.point.x - (transform.position.x - width / 2),
				frameInfo.uvs.yMin * sizeUnitsPerUV.y + ptr.hitInfo.point.y - (transform.position.y - height / 2));
			if (((Texture2D)m_spriteMesh.texture).GetPixel((int)pos.x, (int)pos.y).a < pointOnSprite / 255f)
				return;
		}
		base.OnInput(ref ptr);
	}
}
