/*
 * Drives a fill bar, an optional "current/max" label and an optional end marker from a time and
 * its maximum. Set either applies values at once or stops running coroutines and starts To; both
 * paths store values with Assign and draw them with UpdateUI.
 */
using UnityEngine;
using System.Collections;


public class TimerBar : MonoBehaviour {
	[Header("UI")]
	public UISprite bar;
	
	public UILabel label;
	
	public GameObject end;
	
	[Header("Runtime")]
	[Tooltip("顯示數值, 并非實際值")]
	public float displayTime;
	[Tooltip("顯示數值, 并非實際值")]
	public float displayMax;
	[Tooltip("顯示%, 并非實際值")]
	[Range(0, 1)]
	public float displayBar;
	
	[Header("Animation")]
	public float duration = 0.2f;
	public AnimationCurve curve = AnimationCurve.EaseInOut(0f, 0f, 1f, 1f);
	
	public void Set(float currentTime, float max, bool withAnimation = true)
	{
		if (withAnimation)
		{
			StopAllCoroutines();
			// To finishes within the frame it starts, so this path also reaches the new value
			// immediately.
			StartCoroutine(To(currentTime, max));
		}
		else
		{
			Assign(currentTime, max);
			UpdateUI();
		}
	}
	
	IEnumerator To(float currentTime, float max)
	{
		
		//獲取舊的數值
		var fromHpPoint = displayTime;
		var fromPointHpMax = displayMax;
		
		bar.fillAmount = currentTime/max;  
		
		Assign(currentTime, max);
		UpdateUI();
		yield break;
	}
	
	void Assign(float hp, float max)
	{
		displayTime = hp;
		displayMax = max;
		// E.g. 30 and 60 give 0.5; with max 0 the division gives NaN or infinity, which the next
		// check replaces with 0.
		displayBar = displayTime  / displayMax;  
		if(max == 0 )
		{
			displayBar  = 0;
		}
	}
	
	/// <summary>
	/// The parameters shadow the label and bar fields, hence the this. prefix on the fields.
	/// </summary>
	void UpdateUI(bool label = true, bool bar = true)
	{
		if (label && this.label != null)
		{
			this.label.text = string.Format("{0}/{1}", displayTime, displayMax);
		}
		if (bar)
		{
			this.bar.fillAmount = Mathf.Clamp01(displayBar);
		}
		if (end != null)
		{
			var vec = end.transform.localPosition;
			// Places the marker at the filled edge, e.g. fill 0.5 on a 200-wide bar gives x = 93.
			vec.x = this.bar.fillAmount * this.bar.width - 7;
			end.transform.localPosition = vec;
		}
	}
}
