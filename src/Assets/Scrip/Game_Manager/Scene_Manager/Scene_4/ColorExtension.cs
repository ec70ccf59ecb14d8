using UnityEngine;

public static class ColorExtension
{
	// The same colour with another alpha.
	public static Color SetAlpha(this Color color, float alpha)
	{
		return new Color(color.r, color.g, color.b, alpha);
	}
}
