/*
 * Runs one quiz round. Each question picks a random type, shows the matching question object and
 * gives it callbacks for the timer, time-up and answers. A correct answer raises the real score at
 * once, but the label only rises as each spawned star reaches the corner. After totalQuestions
 * answers, right or wrong, it switches to the result page and passes the score. resetCoreGame must
 * run before a round, and the page switcher calls it whenever the question page opens.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class CoreGamePlay : PageControllerBase 
{

	/// <summary>
	/// Most stars one correct answer can earn; createStar also uses it to lay out the star row.
	/// </summary>
	[SerializeField] private int correctScore = 3;
	[SerializeField] private int totalQuestions = 10;
	[SerializeField] GameObject earnedStarPrefab;
	[SerializeField] private int numOfCorrectAns;
	/// <summary>
	/// score is the real total and rises as soon as an answer is correct. displayScore is the label
	/// value and rises only as stars land, so the two differ while stars are in flight.
	/// </summary>
	private int score;
	private int displayScore;
	public int Score
	{	get { return score; }	}
	[SerializeField] private int currentQuestionIndex;
	private QuestionObject currentQuestionObject;
	[SerializeField] UIPanel topPanel;
	[SerializeField] UIWidget questionOgjContainer;
	/// <summary>
	/// Passed to every question object on import and cleared only on reset, so it spans all
	/// questions of one round.
	/// </summary>
	private List<QuestionRecord> questionRecordList = new List<QuestionRecord>();

	[SerializeField] List<QuestionObject> questionObjList;
	[SerializeField] UILabel lb_question;
	[SerializeField] UISprite correctImage;
	[SerializeField] UISprite wrongImage;
	[SerializeField] TimerBar timer_UI;
	[SerializeField] UILabel lb_Score;
	[SerializeField] GameObject cornerStar;
	[SerializeField] ClickButton btn_questionVoice;
	/// <summary>
	/// Stars still flying are kept here so a reset can destroy any that have not landed.
	/// </summary>
	private List<EarnedItem> earnedItemList = new List<EarnedItem>();

	#region Monobehavior
	// Use this for initialization
	void Awake ()
	{
		pageType = PageType.QuestionPage;
	}

	void Start ()
	{
		// The voice handler is assigned only if the button has no handler yet.
		if( btn_questionVoice.OnClicked == null )
		{
			btn_questionVoice.OnClicked = playQuestionVoice;
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	#endregion
	public void resetCoreGame()
	{
		score = 0;
		numOfCorrectAns = 0;
		currentQuestionIndex = 0;
		displayScore = 0;
		questionRecordList.Clear();
		lb_Score.text = "0";
		// With delay 0 the coroutine never waits, so the first question is set up before this call
		// returns.
		StartCoroutine( nextQuestion(0f) );

		// Destroys stars left over from a previous round, so their late arrival cannot raise the
		// new round's label.
		if( earnedItemList.Count > 0 )
		{
			for( int i = 0; i < earnedItemList.Count; ++i )
			{
				EarnedItem item = earnedItemList[i];
				Destroy( item.gameObject );
			}
			earnedItemList.Clear();
		}
	}

	public IEnumerator nextQuestion( float delay = 0 )
	{
		// These ids are cast straight to QuestionType, so only these values can be drawn.
		int[] randomList = new int[]{ 1,2,3,4,6,8 };
		int typeId = randomList[UnityEngine.Random.Range(0,randomList.Length)];
		QuestionType questionType = (QuestionType)typeId;
		GameConfig.Log( "remdom question -- " + (int)questionType + ". "+ questionType.ToString() );
		// The type and its data are chosen before the wait, so the delay only postpones showing
		// them.
		QuestionTypeData data = DataMapping.QuestionTypeDataMapping[questionType];
		if( delay > 0 )
		{
			yield return new WaitForSeconds( delay );
		}
		resetQuestionResultSorite();
		SoundManger.PlaySound(SoundManger.SoundEffectKey.NextQuestion);
		//1. Get Question Object
		currentQuestionObject = getQuestionObject( questionType );

		// Only the chosen object stays active; null slots in the list are skipped.
		foreach( QuestionObject obj in questionObjList )
		{
			if( obj == null )
			{
				continue;
			}
			obj.gameObject.SetActive( obj == currentQuestionObject );
		}

		// 2. Import Question Type Data
		currentQuestionObject.importData( data, updateTimer, questionTimeUp,onAnswered, questionRecordList );
		
		// 3. Show Q content
		lb_question.text = currentQuestionObject.Question;

		// The voice plays automatically for each new question, and the button replays it through
		// the same method.
		playQuestionVoice(null);
		yield break;
	}

	/// <summary>
	/// Maps each type to a fixed slot of questionObjList, with several types sharing one object, so
	/// those slots must be filled. A type with no case logs a message and returns null.
	/// </summary>
	private QuestionObject getQuestionObject( QuestionType questionType )
	{
		QuestionObject questionObj = null;
		switch( questionType )
		{
		case QuestionType.KeyImage:
		case QuestionType.Eat:
		case QuestionType.AskLocationContent:
		case QuestionType.BodyPart:
		case QuestionType.ColorToKey:
			questionObj = questionObjList[0];
			break;
		case QuestionType.Color:
			questionObj = questionObjList[1];
			break;
		case QuestionType.AskWhere:
			questionObj = questionObjList[2];
			break;
		case QuestionType.RandomImageQty:
			questionObj = questionObjList[3];
			break;
		case QuestionType.ImagetoImage:
			questionObj = questionObjList[7];
			break;
		case QuestionType.Size:
			questionObj = questionObjList[8];
			break;
		case QuestionType.Alive:
		case QuestionType.TravelWhere:
			questionObj = questionObjList[9];
			break;
		default: 	
			GameConfig.Log(questionType.ToString() + " not assigned, can't get question object!!!!!" );
			break;
		}

		return questionObj;
	}
	private void updateScore( int earnScore )
	{
		displayScore += earnScore;
		SoundManger.PlaySound( SoundManger.SoundEffectKey.Earn_Star );
		lb_Score.text = displayScore.ToString();
	}

	protected void resetQuestionResultSorite()
	{
		// Moving the marks to -6000 hides them without deactivating them.
		correctImage.transform.localPosition = new Vector3( -6000f, -6000f );
		wrongImage.transform.localPosition = new Vector3( -6000f, -6000f );
	}

	private void updateTimer( float currentTime, float max, bool isAssign )
	{
		timer_UI.Set( currentTime, max, !isAssign );
	}
	/// <summary>
	/// Time-up counts as a wrong answer with no answer object, so no mark is placed and the round
	/// still moves on.
	/// </summary>
	private void questionTimeUp()
	{
		onAnswered( false, null,0 );
	}

	private void onAnswered( bool isCorrect, GameObject ansObj, float scoreRatio )
	{
		UISprite resultSprite = null;
		if( isCorrect )
		{
			numOfCorrectAns += 1;
			// Rounded up, so any positive ratio earns at least one star. For example, ratio 0.5
			// with correctScore 3 gives ceil(1.5) = 2.
			int getScore = (int)Mathf.Ceil( scoreRatio * correctScore);
			score += getScore;
			resultSprite = correctImage;
			SoundManger.PlaySound(SoundManger.SoundEffectKey.CorrectAns);
			createStar( ansObj, getScore );
		}
		else
		{
			resultSprite = wrongImage;
			SoundManger.PlaySound(SoundManger.SoundEffectKey.WrongAns);
		}

		// Without an answer object, the result mark stays hidden off-screen.
		if( ansObj != null )
		{
			resultSprite.transform.position = ansObj.transform.position;
		}

		// Advances on every answer, right or wrong, so a round is exactly totalQuestions answers.
		currentQuestionIndex += 1;

		if( currentQuestionIndex < totalQuestions )
		{
			StartCoroutine( nextQuestion(2) );
		}
		else
		{
			// After a correct final answer the wait is 3 + 1.5 = 4.5 s; otherwise it is 1.5 s.
			StartCoroutine( endGame( (isCorrect)?3:0 ) );
		}
	}

	/// <summary>
	/// sender must be non-null, because the stars are centred on its position. With correctScore 3,
	/// the start moves left by 0.2, so the stars sit at x offsets -0.2, 0 and +0.2, with the middle
	/// one 0.1 higher.
	/// </summary>
	private void createStar( GameObject sender, int addScore )
	{
		Vector3 offset = new Vector3( 0.2f, 0f );
		Vector3 start = sender.transform.position;
		start.x -= (correctScore-1)*0.5f*offset.x;
		for( int i = 0; i < addScore; i+=1 )
		{
			// Each star starts at zero scale under the top panel. Later stars get a longer
			// duration and delay, so they land one after another.
			GameObject star = Instantiate(earnedStarPrefab);
			star.transform.parent = topPanel.transform;
			star.transform.localScale = Vector3.zero;
			Vector3 drift = Vector3.zero;
			drift.y = (i==1 && correctScore==3)?0.1f:0f;
			star.transform.position = drift + start + (i * offset);
			// A prefab without EarnedItem still spawns, but it never lands or counts.
			if( star.GetComponent<EarnedItem>() != null )
			{
				EarnedItem earnedItem = star.GetComponent<EarnedItem>();
				earnedItem.target = cornerStar;
				earnedItem.onEarned = earnedStar;
				earnedItem.startAnamate( 0.3f + i*0.1f, i * 0.05f);
				earnedItemList.Add( earnedItem );
			}
		}
	}

	private IEnumerator endGame( float delay=0 )
	{
		yield return new WaitForSeconds( delay + 1.5f );
		// Passes Score rather than the shown value, so stars still in flight do not change the
		// result.
		PageControllerBase page = GameManager.Instance.changeToPage( PageType.ResultPage );
		ResultPage resultPage = page.GetComponent<ResultPage>();
		if( resultPage != null )
		{
			resultPage.setScore(Score);
		}
	}

	/// <summary>
	/// Runs when a star reaches the corner: the star's own Score is added to the label, then the
	/// star is removed from the list and destroyed.
	/// </summary>
	private void earnedStar( EarnedItem sender )
	{
		updateScore( sender.Score );
		earnedItemList.Remove( sender );
		Destroy( sender.gameObject );
	}

	private void playQuestionVoice( ClickButton sender )
	{
		// Relies on a question already being shown.
		if( currentQuestionObject.currentQuestionVoice != null )
		{
			SoundManger.PlayQuestionSoundByClip( currentQuestionObject.currentQuestionVoice );
		}
	}
}
