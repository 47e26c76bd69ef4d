using System.Collections;
using UnityEngine;

public class CombinedTweenAnimation
{
	/// <summary>
	/// The button shrinks a little and comes back; the coroutine ends when it is back.
	/// </summary>
	public static IEnumerator ButtonClickedFeedback( GameObject go )
	{
		Vector3 scale = go.transform.localScale;
		float duration = 0.05f;
		TweenScale.Begin( go, duration, scale * 0.9f );
		yield return new WaitForSeconds( duration );
		TweenScale.Begin( go, duration, scale );
		yield return new WaitForSeconds( duration );
	}
}
