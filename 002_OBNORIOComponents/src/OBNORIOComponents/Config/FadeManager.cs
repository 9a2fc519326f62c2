using System.Collections;
using UnityEngine;

/// <summary>
/// Fades a black overlay (a GUITexture) in and out. A coroutine yields on WaitForFadeIn / WaitForFadeOut until the fade is done.
/// </summary>
public class FadeManager
{
	public static readonly float BLACK_ALPHA = 0.5f; //a GUITexture is fully drawn at alpha 0.5
	
	private static int _lastFadeFrame = -10;
	private static bool _black = false;
	
	public static bool IsFading()
	{
		return Time.frameCount - _lastFadeFrame <= 1;
	}
	
	public static bool IsBlack()
	{
		return _black;
	}
	
	/// <summary>
	/// Fades the overlay to black.
	/// </summary>
	public static IEnumerator WaitForFadeIn(GameObject a_overlay, float a_duration)
	{
		return fade(a_overlay, a_duration, BLACK_ALPHA);
	}
	
	/// <summary>
	/// Fades the overlay back to clear.
	/// </summary>
	public static IEnumerator WaitForFadeOut(GameObject a_overlay, float a_duration)
	{
		return fade(a_overlay, a_duration, 0f);
	}
	
	private static IEnumerator fade(GameObject overlay, float duration, float alphaTo)
	{
		Color color = overlay.guiTexture.color;
		float alphaFrom = color.a;
		float timer = 0f;
		while (timer < duration)
		{
			_lastFadeFrame = Time.frameCount;
			timer += (Time.timeScale == 0) ? RealTime.deltaTime : Time.deltaTime;
			color.a = alphaFrom + (alphaTo - alphaFrom) * Mathf.Clamp(timer / duration, 0f, 1f);
			overlay.guiTexture.color = color;
			yield return null;
		}
		color.a = alphaTo;
		overlay.guiTexture.color = color;
		_black = alphaTo > 0f;
	}
}
