using UnityEngine;

public class AnimationCommonMethods
{
	public static void scaleTo( GameObject go, Vector3 scale, float duration )
	{
		TweenScale.Begin( go, duration, scale );
	}

	/// <summary>
	/// Fades the widget back to full alpha.
	/// </summary>
	public static void faldInOut( GameObject go, float duration )
	{
		TweenAlpha.Begin( go, duration, 1f );
	}
}
