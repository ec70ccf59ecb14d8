using UnityEngine;

// The game's own mouse cursor: the texture of GlobalDefines.CURSOR_STATUS drawn at the mouse, unless it is hidden.
public class CustomCursor : MonoBehaviour
{
	public Texture[] cursorTexture;
	public float size = 32f;
	
	protected static bool hidden;
	
	public static void HideCursor(bool hide)
	{
		hidden = hide;
	}
	
	public static bool HideCursor()
	{
		return hidden;
	}
	
	void OnGUI()
	{
		int idx = (int)GlobalDefines.Instance.CURSOR_STATUS;
		if (hidden || idx >= cursorTexture.Length)
			return;
		Screen.showCursor = false;
		GUI.DrawTexture(new Rect(Input.mousePosition.x, Screen.height - Input.mousePosition.y, size, size), cursorTexture[idx], ScaleMode.StretchToFill);
	}
}
