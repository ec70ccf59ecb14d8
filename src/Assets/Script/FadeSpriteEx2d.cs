/*
 * Fades an ex2D sprite's colour by a coroutine started on the sprite itself. Do creates the
 * animation object and starts Fade. Fade waits out any delay and takes the start colour. It calls
 * the start delegate, then sets each channel once a frame through the given interpolator. Last it
 * sets the sprite to the destination colour and calls the end delegate.
 */
using UnityEngine;
using System.Collections;

// An EZAnimation-style animation of an ex2D sprite, run as a coroutine of the sprite.
public class Ex2dAnimation
{
	public enum ANIM_MODE { FromTo, To }
	
	public delegate float Interpolator(float time, float start, float delta, float duration);
	public delegate void CompletionDelegate(Ex2dAnimation anim);
	
	/// <summary>
	/// Start plus delta scaled by time over duration: time 0.25, start 0, delta 1, duration 1 gives
	/// 0.25.
	/// </summary>
	public static float linear(float time, float start, float delta, float duration)
	{
		return delta * time / duration + start;
	}
}

// Fades an ex2D sprite's colour.
public class FadeSpriteEx2d : Ex2dAnimation
{
	protected exSprite sprite;
	
	public static FadeSpriteEx2d Do(exSprite sprite, ANIM_MODE mode, Color begin, Color dest, Interpolator interp, float duration, float delay,
		CompletionDelegate startDel = null, CompletionDelegate endDel = null)
	{
		FadeSpriteEx2d anim = new FadeSpriteEx2d();
		anim.sprite = sprite;
		sprite.StartCoroutine(anim.Fade(mode == ANIM_MODE.FromTo, begin, dest, interp, duration, delay, startDel, endDel));
		return anim;
	}
	
	public static FadeSpriteEx2d Do(exSprite sprite, ANIM_MODE mode, Color dest, Interpolator interp, float duration, float delay,
		CompletionDelegate startDel = null, CompletionDelegate endDel = null)
	{
		// begin is read when Do is called, so FromTo starts from the colour before the delay; To
		// ignores begin.
		return Do(sprite, mode, sprite.color, dest, interp, duration, delay, startDel, endDel);
	}
	
	IEnumerator Fade(bool fromBegin, Color begin, Color dest, Interpolator interp, float duration, float delay, CompletionDelegate startDel, CompletionDelegate endDel)
	{
		if (delay > 0f)
			yield return new WaitForSeconds(delay);
		// With To the start colour is read after the delay, so a colour set during the delay is
		// where the fade begins.
		Color from = fromBegin ? begin : sprite.color;
		if (startDel != null)
			startDel(this);
		for (float t = 0f; t < duration; t += Time.deltaTime)
		{
			sprite.color = new Color(interp(t, from.r, dest.r - from.r, duration), interp(t, from.g, dest.g - from.g, duration),
				interp(t, from.b, dest.b - from.b, duration), interp(t, from.a, dest.a - from.a, duration));
			yield return null;
		}
		// The loop stops with t still below duration, so dest is set here; with a duration of 0 or
		// less the loop never runs and the sprite jumps to dest.
		sprite.color = dest;
		if (endDel != null)
			endDel(this);
	}
}
