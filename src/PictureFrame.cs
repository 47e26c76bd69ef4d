/*
 * Answer button whose click feedback animates the separate button widget instead of the whole
 * frame object, keeping the base sound, gating and callback.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PictureFrame : AnsButton {
	[SerializeField]
	protected UIWidget button;
	
	[SerializeField]
	protected UIWidget framArea;

	protected override IEnumerator clickedAnimation(){
		yield return StartCoroutine(CombinedTweenAnimation.ButtonClickedFeedback(button.gameObject));

		yield break;
	}
}
