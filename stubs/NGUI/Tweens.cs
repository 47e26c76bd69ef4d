// Stand-in for the NGUI kit's tweens (TweenScale, TweenAlpha and their base UITweener): a value
// eased from where it stands to the target over the duration, frame by frame.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public float duration;
	private float elapsed;

	protected abstract void Apply( float factor );

	void Update()
	{
		elapsed += Time.deltaTime;
		float factor = duration > 0f ? Mathf.Clamp01( elapsed / duration ) : 1f;
		Apply( factor * factor * ( 3f - 2f * factor ) );
		if( factor >= 1f )
		{
			enabled = false;
		}
	}

	/// <summary>
	/// With a duration of 0, NGUI's TweenScale.Begin and TweenAlpha.Begin apply the end value at
	/// once and disable the tween; this stub applies it only at the next Update.
	/// </summary>
	protected static T Begin<T>( GameObject go, float duration ) where T : UITweener
	{
		T tween = NGUITools.AddMissingComponent<T>( go );
		tween.duration = duration;
		tween.elapsed = 0f;
		tween.enabled = true;
		return tween;
	}
}

public class TweenScale : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void Apply( float factor )
	{
		transform.localScale = Vector3.Lerp( from, to, factor );
	}

	public static TweenScale Begin( GameObject go, float duration, Vector3 scale )
	{
		TweenScale tween = Begin<TweenScale>( go, duration );
		tween.from = go.transform.localScale;
		tween.to = scale;
		return tween;
	}
}

public class TweenAlpha : UITweener
{
	public float from;
	public float to;

	protected override void Apply( float factor )
	{
		GetComponent<UIWidget>().alpha = Mathf.Lerp( from, to, factor );
	}

	public static TweenAlpha Begin( GameObject go, float duration, float alpha )
	{
		TweenAlpha tween = Begin<TweenAlpha>( go, duration );
		tween.from = go.GetComponent<UIWidget>().alpha;
		tween.to = alpha;
		return tween;
	}
}
