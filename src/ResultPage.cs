/*
 * The end-of-round screen. setScore stores the score, fills in the last player's name and counts
 * the label up. Any of the three buttons saves a record under the typed name and then opens its
 * page; with an empty name nothing is saved and the input flashes instead.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ResultPage : PageControllerBase {
	
	[SerializeField] UILabel lb_score;
	[SerializeField] ClickButton btn_finish;
	[SerializeField] ClickButton btn_again;
	[SerializeField] ClickButton btn_leader;
	[SerializeField] UIInput in_playerName;
	private int score;
	private bool haveName;
	[SerializeField] Color defaultNormalColor = new Color( 0.8f, 0.8f, 0.8f, 1f );
	[SerializeField] Color flashToColor = new Color( 1f, 0.6f, 0.6f, 1f );
	void Start ()
	{
		btn_finish.OnClicked = buttonClicked;
		btn_again.OnClicked = buttonClicked;
		btn_leader.OnClicked = buttonClicked;
	}

	void Update ()
	{
	}

	public void setScore( int score )
	{
		this.score = score;
		in_playerName.defaultColor = defaultNormalColor;
		in_playerName.defaultText = "Enter Your Name"; 
		// With no previous player the field is left as it is and shows the placeholder when empty.
		if( PlayersManager.Instance.LastPlayer == null )
		{
			haveName = false;
		}
		else
		{
			in_playerName.value = PlayersManager.Instance.LastPlayer.PlayerName;
			haveName = true;
		}
		StartCoroutine(showScore( score ));
	}

	public void buttonClicked( ClickButton sender )
	{
		// Every accepted click saves a record, whichever button was pressed.
		if( string.IsNullOrEmpty( in_playerName.value ) == false )
		{
			PlayersManager.Instance.saveRecord( in_playerName.value, score, DateTime.Now );
			// Sound effects are faded before any page change.
			SoundManger.SFX_FadeOut(0.2f);
			if( sender == btn_finish )
			{
				GameManager.Instance.changeToPage( PageType.MainPage );
			}
			else if( sender == btn_again )
			{
				GameManager.Instance.changeToPage( PageType.QuestionPage );
			}
			else if( sender == btn_leader )
			{
				GameManager.Instance.changeToPage( PageType.LeaderBoardPage );
			}
		}
		else
		{
			StartCoroutine( flashInputName() );
		}

	}

	private IEnumerator showScore( int score )
	{
		SoundManger.PlaySound(SoundManger.SoundEffectKey.Result_StarCounting);
		SoundManger.PlaySound(SoundManger.SoundEffectKey.Result_CroedYelling);
		int displayScore = 0;
		float totleScoreAnimation = 0.8f;
		lb_score.text = displayScore.ToString();
		// Counts up over about 0.8 s; a score of 8 waits 0.1 s per step. A score of 0 skips the
		// loop, so the division never runs.
		while( displayScore < score )
		{
			yield return new WaitForSeconds(totleScoreAnimation/score);
			displayScore += 1;
			lb_score.text = displayScore.ToString();
		}
	}

	protected IEnumerator flashInputName()
	{
		// Flashes the placeholder colour in three steps over 0.45 s while the label scales to 1.1
		// and back.
		AnimationCommonMethods.scaleTo( in_playerName.label.gameObject, new Vector3( 1.1f, 1.1f ), 0.2f );
		in_playerName.defaultColor = flashToColor;
		yield return new WaitForSeconds(0.15f);
		in_playerName.defaultColor = defaultNormalColor;
		yield return new WaitForSeconds(0.15f);
		in_playerName.defaultColor = flashToColor;
		AnimationCommonMethods.scaleTo( in_playerName.label.gameObject, Vector3.one, 0.2f );
		yield return new WaitForSeconds(0.15f);
		in_playerName.defaultColor = defaultNormalColor;
	}

	public void onInputChange()
	{
		// Recomputes whether the field currently holds any text.
		haveName = !string.IsNullOrEmpty( in_playerName.value );
	}
}
