/*
 * Base button that turns an NGUI click into a sound, a feedback animation and then the OnClicked
 * callback, with canClick gating the whole sequence. Awake adds the trigger and collider that
 * Start later uses to size an optional label.
 */
using System.Collections;
using UnityEngine;

public class ClickButton : MonoBehaviour {

	public delegate void ClickedDelegate(ClickButton sender);
	
	public ClickedDelegate OnClicked;
	
	[SerializeField]
	private SoundManger.SoundEffectKey clickSound = SoundManger.SoundEffectKey.Click_Sound;

	[SerializeField]
	protected UISprite image;

	[SerializeField]
	protected UI2DSprite image2D;

	[SerializeField]
	protected UILabel lb_word;

	[SerializeField]
	protected bool withWord;

	[SerializeField]
	protected string defaultWord = string.Empty;

	protected bool canClick = true;

	protected virtual void Awake()
	{
		var trigger = GetComponent<UIEventTrigger>() != null ? GetComponent<UIEventTrigger>() : gameObject.AddComponent<UIEventTrigger>();
		// Registered by method name, so renaming clicked stops click handling without a compile
		// error.
		EventDelegate.Add(trigger.onClick, new EventDelegate(this, "clicked"));
		
		// The new collider is sized from a UIWidget on the same object, which must exist when no
		// collider is present.
		if (GetComponent<BoxCollider>() == null)
		{
			BoxCollider c = gameObject.AddComponent<BoxCollider>();
			c.size = new Vector3(GetComponent<UIWidget>().width, GetComponent<UIWidget>().height);
		}
	}
	
	
	protected virtual void Start () {
		if(lb_word == null && withWord)
		{
			lb_word = NGUITools.AddChild<UILabel>(gameObject);
			// Runs after Awake, so a BoxCollider is already present to size and place the new
			// label.
			lb_word.width = (int) GetComponent<BoxCollider>().size.x;
			lb_word.height = (int) GetComponent<BoxCollider>().size.y;
			lb_word.transform.localPosition = GetComponent<BoxCollider>().center;
			lb_word.text = defaultWord;
		}
	}
	
	protected virtual void Update () {
	
	}

	public virtual void clicked()
	{
		if(canClick)
		{
			StartCoroutine(_clicked());
		}
	}

	protected virtual IEnumerator _clicked()
	{
		playClickSound();
		// Unity cannot start a coroutine on an inactive object, so the animation is skipped then
		// and the callback fires at once.
		if (gameObject.activeSelf)
		{
			yield return StartCoroutine(clickedAnimation());
		}
		
		// Listeners hear the click only after the feedback animation finishes.
		if (OnClicked != null)
		{
			OnClicked(this);
		}
		yield break;
	}

	protected virtual void playClickSound()
	{
		SoundManger.PlaySound(clickSound);
	}
	
	protected virtual IEnumerator clickedAnimation(){
		yield return StartCoroutine(CombinedTweenAnimation.ButtonClickedFeedback(gameObject));
		yield break;
	}


	public void setCanClick(bool canClick)
	{
		this.canClick = canClick;
		if(image != null)
		{
			if(canClick)
			{
				AnimationCommonMethods.faldInOut(image.gameObject, 1f);
			}
			else
			{
				// Disabled buttons drop to half opacity; enabling calls faldInOut with 1f instead
				// of setting alpha directly.
				image.alpha = 0.5f;
			}
		}
		if(image2D != null)
		{
			if(canClick)
			{
				AnimationCommonMethods.faldInOut(image2D.gameObject, 1f);
			}
			else
			{
				image2D.alpha = 0.5f;
			}
		}
	}

}
