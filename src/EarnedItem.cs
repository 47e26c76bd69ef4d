using System.Collections;
using UnityEngine;

/// <summary>
/// A star that flies from the answer to the target and reports once when it lands.
/// </summary>
public class EarnedItem : MonoBehaviour
{
	public delegate void EarnedDelegate( EarnedItem sender );
	public EarnedDelegate onEarned;
	public GameObject target;
	[SerializeField] private int score = 1;
	public int Score
	{	get { return score; }	}

	public void startAnamate( float duration, float delay )
	{
		StartCoroutine( flyToTarget( duration, delay ) );
	}

	/// <summary>
	/// Grows to full size over the first half of the flight and reaches the target after duration.
	/// </summary>
	private IEnumerator flyToTarget( float duration, float delay )
	{
		yield return new WaitForSeconds( delay );
		Vector3 start = transform.position;
		float time = 0f;
		while( time < duration )
		{
			yield return null;
			time += Time.deltaTime;
			float ratio = Mathf.Clamp01( time / duration );
			transform.localScale = Vector3.one * Mathf.Clamp01( ratio * 2f );
			transform.position = Vector3.Lerp( start, target.transform.position, ratio );
		}
		if( onEarned != null )
		{
			onEarned( this );
		}
	}
}
