/*
 * Plays the game end to end through the Game helpers. Each test begins a fresh run with
 * Game.Start, reaches a page or a question of a chosen type, and touches buttons through
 * Host.Touch. It lets game time pass with Host.Wait or the wait after a click. Checks read labels
 * and private fields by reflection and the clip names in AudioSource.Played; since scene, clock
 * and singletons are static, each test depends on Game.Start clearing them.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class RoundTests
{
	/// <summary>
	/// Compares only x and y, each within 0.001; z is ignored.
	/// </summary>
	static bool Near( Vector3 a, Vector3 b )
	{
		return System.Math.Abs( a.x - b.x ) < 1e-3 && System.Math.Abs( a.y - b.y ) < 1e-3;
	}

	[Fact]
	public void ARoundAsksTenNewQuestionsThenShowsTheScore()
	{
		Game.Start();
		Game.Click( Game.Page<MainPage>(), "btn_startGame", 0.5f );
		UISprite bar = Game.Get<TimerBar>( Game.Core, "timer_UI" ).bar;
		List<string> asked = new List<string>();
		for( int i = 0; i < 10; i++ )
		{
			Assert.True( Game.Core.gameObject.activeSelf );
			QuestionObject question = Game.Current;
			asked.Add( Game.TypeOf( question ) + " " + question.Ans.Name );
			Assert.Equal( question.Question, Game.Label( Game.Core, "lb_question" ) );
			// The bar has begun to drain but still shows more than 90% of the time.
			Assert.InRange( bar.fillAmount, 0.9f, 0.995f );
			// The 2.5 s wait after the right click lets the next question come up before the loop
			// checks the label again.
			Game.Click( Game.Buttons( question ).Single( b => Game.IsRight( question, b ) ), 2.5f );
			// A right answer given soon after the question shows earns 3 stars, so the score after
			// question i is 3(i + 1): 3 after the first, 30 after the tenth.
			Assert.Equal( ( 3 * ( i + 1 ) ).ToString(), Game.Label( Game.Core, "lb_Score" ) );
		}
		// Type plus answer name must differ for all ten questions of the round.
		Assert.Equal( 10, asked.Distinct().Count() );
		Host.Wait( 4f );
		ResultPage result = Game.Page<ResultPage>();
		Assert.True( result.gameObject.activeSelf );
		Assert.Equal( "30", Game.Label( result, "lb_score" ) );
	}

	[Fact]
	public void TheQuestionVoicePlaysAndTheVoiceButtonRepeatsIt()
	{
		Game.Start();
		QuestionObject question = Game.Draw( QuestionType.KeyImage );
		// The voice key is the answer's category ID with "_1" appended.
		string voice = DataMapping.QuestionVoiceDataMapping[question.Ans.CatagoryID + "_1"];
		Assert.Equal( voice, AudioSource.Played.Last() );
		AudioSource.Played.Clear();
		Game.Click( Game.Core, "btn_questionVoice" );
		// A click on the voice button plays SFX001 first, then the question voice again.
		Assert.Equal( new[] { "SFX001", voice }, AudioSource.Played );
	}

	/// <summary>
	/// Each row is a one-element object[] holding a QuestionType, the shape MemberData expects.
	/// </summary>
	public static IEnumerable<object[]> DrawnTypes = new[] { 1, 2, 3, 4, 6, 8 }.Select( t => new object[] { (QuestionType)t } );

	/// <summary>
	/// Lists every text the question label may show: the type's template with "$V" replaced by the
	/// lowercased variable, so "A" and "Cat" give "a cat"; a location question gives one text per
	/// location of the answer.
	/// </summary>
	static IEnumerable<string> Questions( QuestionType type, KeyNounData ans )
	{
		IEnumerable<string> variables = new[] { ans.A_An_The + " " + ans.Name };
		if( type == QuestionType.RandomImageQty )
		{
			variables = new[] { ans.Plural };
		}
		else if( type == QuestionType.AskLocationContent )
		{
			variables = ans.LocationList.Select( l => l.Name );
		}
		else if( type == QuestionType.ImagetoImage )
		{
			variables = new[] { ( (PeopleKeyNounData)ans ).Tool };
		}
		return variables.Select( v => DataMapping.QuestionTypeDataMapping[type].Question.Replace( "$V", v.ToLower() ) );
	}

	[Theory]
	[MemberData( nameof( DrawnTypes ) )]
	public void EachTypeAsksAboutItsAnswerAndJudgesARightAndAWrongClick( QuestionType type )
	{
		Game.Start();
		QuestionObject question = Game.Draw( type );
		Assert.Contains( Game.Label( Game.Core, "lb_question" ), Questions( type, question.Ans ) );
		List<AnsButton> buttons = Game.Buttons( question );
		Assert.Equal( 4, buttons.Select( b => Game.Label( b, "lb_word" ) ).Distinct().Count() );
		AnsButton right = buttons.Single( b => Game.IsRight( question, b ) );
		Game.Click( right, 0.5f );
		Assert.True( Near( right.transform.position, Game.Get<UISprite>( Game.Core, "correctImage" ).transform.position ) );
		Assert.Equal( 1, Game.Get<int>( Game.Core, "numOfCorrectAns" ) );

		question = Game.Draw( type );
		// In the new round drawn above, a wrong click leaves the correct count at 0.
		AnsButton wrong = Game.Buttons( question ).First( b => !Game.IsRight( question, b ) );
		Game.Click( wrong, 0.5f );
		Assert.True( Near( wrong.transform.position, Game.Get<UISprite>( Game.Core, "wrongImage" ).transform.position ) );
		Assert.Equal( 0, Game.Get<int>( Game.Core, "numOfCorrectAns" ) );
	}

	[Theory]
	[MemberData( nameof( DrawnTypes ) )]
	public void ATypeAskedTenTimesInARoundGetsANewAnswerEachTime( QuestionType type )
	{
		Game.Start();
		QuestionObject question = Game.Draw( type );
		List<QuestionRecord> records = new List<QuestionRecord>();
		HashSet<KeyNounData> answers = new HashSet<KeyNounData>();
		for( int i = 0; i < 10; i++ )
		{
			// The same records list goes to all ten calls; HashSet.Add returns false on a repeated
			// answer.
			question.importData( DataMapping.QuestionTypeDataMapping[type], null, null, null, records );
			Assert.True( answers.Add( question.Ans ) );
		}
	}

	[Fact]
	public void EveryPictureAndSoundTheDataNamesLoads()
	{
		Game.Start();
		foreach( PeopleKeyNounData noun in DataMapping.KeyNounnMapping )
		{
			Assert.NotNull( Resources.Load<Sprite>( GameManager.PATH_KEY_NOUN + noun.ImageFile ) );
			Assert.NotNull( Resources.Load<Sprite>( GameManager.PATH_LOCATION + noun.Tool ) );
		}
		foreach( ImageLocationData place in DataMapping.ImageLocationMapping )
		{
			Assert.NotNull( Resources.Load<Sprite>( GameManager.PATH_LOCATION + place.ImageFile ) );
		}
		foreach( string voice in DataMapping.QuestionVoiceDataMapping.Values )
		{
			Assert.True( Resources.Load<AudioClip>( GameManager.PATH_QUESTION_SOUND + voice ).length > 0 );
		}
		foreach( SoundManger.SoundEffectKey key in System.Enum.GetValues( typeof( SoundManger.SoundEffectKey ) ) )
		{
			SoundManger.PlaySound( key );
		}
		// After every sound effect key is played once, 7 clips are cached.
		Assert.Equal( 7, SoundManger.Instance.sfxDict.Count );
	}

	[Fact]
	public void StarsFollowTheTimeLeftAndTimeUpCountsAsWrong()
	{
		Game.Start();
		QuestionObject question = Game.Draw( QuestionType.KeyImage );
		// About 3.7 of 10 seconds are left when the answer is judged: ceil(3 x 0.37) = 2 stars.
		Host.Wait( 6f );
		Game.Click( Game.Buttons( question ).Single( b => Game.IsRight( question, b ) ), 1.5f );
		Assert.Equal( 2, Game.Core.Score );
		Assert.Equal( "2", Game.Label( Game.Core, "lb_Score" ) );

		question = Game.Draw( QuestionType.KeyImage );
		AudioSource.Played.Clear();
		// Letting the full 10 s pass ends the question: the time-up sound SFX004 plays last and
		// the question index moves to 1.
		Host.Wait( 10f );
		Assert.Equal( "SFX004", AudioSource.Played.Last() );
		Assert.Equal( 1, Game.Get<int>( Game.Core, "currentQuestionIndex" ) );
		// A click after the time is up is not judged.
		Game.Click( Game.Buttons( question ).Single( b => Game.IsRight( question, b ) ), 2.5f );
		Assert.Equal( 0, Game.Core.Score );
		Assert.Equal( 1, Game.Get<int>( Game.Core, "currentQuestionIndex" ) );
	}
}
