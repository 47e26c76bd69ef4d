/*
 * Tests that drive the game's pages through a test host and check what the player sees and what
 * gets saved. Game.Start boots the game fresh, or from the prefs string an earlier start returned.
 * Game.Click and Host.Touch press buttons, Host.Wait and Host.Frame advance time, and the
 * assertions read labels, components and PlayersManager records.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

public class PageTests
{
	/// <summary>
	/// Later calls in a test ignore this return value and keep clicking the first result page, so
	/// they rely on changeToPage handing back the same ResultPage object each time.
	/// </summary>
	static ResultPage ShowResult( int score )
	{
		// As CoreGamePlay.endGame does at the end of a round.
		ResultPage page = (ResultPage)GameManager.Instance.changeToPage( PageType.ResultPage );
		page.setScore( score );
		return page;
	}

	[Fact]
	public void StartShowsTheMainPageWithTheFittedTitleAndMusic()
	{
		Game.Start();
		// Of the four pages, only the first (the main page) starts active.
		Assert.Equal( new[] { true, false, false, false }, GameManager.Instance.pageList.Select( p => p.gameObject.activeSelf ) );
		UI2DSprite title = Game.Get<UI2DSprite>( Game.Page<MainPage>(), "app_name_sprite2D" );
		Assert.Equal( "app_name_people", title.sprite2D.name );
		// The 400x100 title fills the 800x200 logo area's height and keeps its shape.
		Assert.Equal( new[] { 800, 200 }, new[] { title.width, title.height } );
		AudioSource music = Game.Get<AudioSource>( SoundManger.Instance, "bgmAudioSource" );
		Assert.True( music.isPlaying );
		Assert.Equal( "BGM001", music.clip.name );
	}

	[Fact]
	public void MainPageButtonsOpenARoundAndTheLeaderboard()
	{
		Game.Start();
		Game.Click( Game.Page<MainPage>(), "btn_startGame" );
		Assert.True( Game.Core.gameObject.activeSelf );
		Assert.False( Game.Page<MainPage>().gameObject.activeSelf );
		Assert.Equal( Game.Current.Question, Game.Label( Game.Core, "lb_question" ) );

		Game.Start();
		Game.Click( Game.Page<MainPage>(), "btn_leaderBoard" );
		Assert.True( Game.Page<LeaderboardPage>().gameObject.activeSelf );
		Assert.False( Game.Page<MainPage>().gameObject.activeSelf );
	}

	[Fact]
	public void ResultPageCountsUpAndSavesUnderTheTypedNameOrFlashesWhenEmpty()
	{
		Game.Start();
		ResultPage result = ShowResult( 7 );
		// The score counts up rather than jumping: with 7, the label shows an in-between value
		// after 0.4 s and reaches 7 by 1.0 s.
		Host.Wait( 0.4f );
		Assert.InRange( int.Parse( Game.Label( result, "lb_score" ) ), 1, 6 );
		Host.Wait( 0.6f );
		Assert.Equal( "7", Game.Label( result, "lb_score" ) );

		UIInput input = Game.Get<UIInput>( result, "in_playerName" );
		// The name field is still empty here, so finish must not save or leave the page. It
		// flashes the input label instead.
		Assert.True( Host.Touch( Game.Get<ClickButton>( result, "btn_finish" ).gameObject ) );
		bool flashed = false;
		// The flash is brief, so the loop checks every one of 30 frames and passes if any frame
		// shows flashToColor.
		for( int i = 0; i < 30; i++ )
		{
			Host.Frame();
			flashed |= input.label.color.Equals( Game.Get<Color>( result, "flashToColor" ) );
		}
		Assert.True( flashed );
		Assert.True( result.gameObject.activeSelf );
		Assert.Equal( 0, PlayersManager.Instance.NumOfRecords );

		// With a name typed, finish, again and leader each save a record under it. The scores 7, 3
		// and 5 are saved in that order, so LastRecord is 5 while the top list is sorted highest
		// first.
		input.value = "Ann";
		Game.Click( result, "btn_finish" );
		Assert.True( Game.Page<MainPage>().gameObject.activeSelf );
		ShowResult( 3 );
		Game.Click( result, "btn_again" );
		Assert.True( Game.Core.gameObject.activeSelf );
		ShowResult( 5 );
		Game.Click( result, "btn_leader" );
		Assert.True( Game.Page<LeaderboardPage>().gameObject.activeSelf );
		Assert.Equal( new[] { "Ann 7", "Ann 5", "Ann 3" }, PlayersManager.Instance.topRecord( 20 ).Select( r => r.Player.PlayerName + " " + r.Score ) );
		Assert.Equal( 5, PlayersManager.Instance.LastRecord.Score );
	}

	[Fact]
	public void LeaderboardShowsTheBestTwentyHighestFirstWithTheLastHighlighted()
	{
		Game.Start();
		DateTime date = new DateTime( 2026, 3, 4 );
		// Twenty records score 1 to 20, and Last adds a 21st, so the 20-row board drops P1.
		for( int i = 1; i <= 20; i++ )
		{
			PlayersManager.Instance.saveRecord( "P" + i, i, date );
		}
		PlayersManager.Instance.saveRecord( "Last", 15, date );
		LeaderboardPage board = Game.Page<LeaderboardPage>();
		// Range(2, 19) gives P2 to P20, reversed to highest first. Last then goes after the first
		// six names (P20 to P15), right behind the tied P15.
		string[] expected = Enumerable.Range( 2, 19 ).Reverse().Select( i => "P" + i ).ToArray();
		expected = expected.Take( 6 ).Concat( new[] { "Last" } ).Concat( expected.Skip( 6 ) ).ToArray();

		// Opening the board twice checks that reopening shows exactly the same 20 rows and does
		// not add to the table.
		for( int open = 0; open < 2; open++ )
		{
			Game.Click( Game.Page<MainPage>(), "btn_leaderBoard" );
			LeaderBoardDataCell[] rows = Game.Get<UITable>( board, "table" ).GetChildList().Select( t => t.GetComponent<LeaderBoardDataCell>() ).ToArray();
			// Ties keep their save order: P15 before Last; P1, the lowest, is cut.
			Assert.Equal( expected, rows.Select( r => Game.Label( r, "lb_playerName" ) ) );
			Assert.Equal( date.ToShortDateString(), Game.Label( rows[0], "lb_time" ) );
			Assert.Equal( "20", Game.Label( rows[0], "lb_score" ) );
			Color highlight = Game.Get<Color>( rows[0], "lastRecordColor" );
			// Only the row of the most recent save uses lastRecordColor.
			Assert.Equal( new[] { "Last" }, rows.Where( r => Game.Get<UILabel>( r, "lb_score" ).color.Equals( highlight ) ).Select( r => Game.Label( r, "lb_playerName" ) ) );
			Game.Click( board, "btn_close" );
			Assert.True( Game.Page<MainPage>().gameObject.activeSelf );
		}
	}

	[Fact]
	public void ScoresAndTheLastNameAreKeptAfterARestart()
	{
		CultureInfo culture = CultureInfo.CurrentCulture;
		try
		{
			// Records are saved under de-DE and read back under en-US, so the date and time must
			// round-trip exactly whatever the current culture.
			CultureInfo.CurrentCulture = new CultureInfo( "de-DE" );
			// The returned prefs string is passed back to Game.Start below to restart with the
			// saved data.
			string prefs = Game.Start();
			DateTime date = new DateTime( 2026, 3, 4, 15, 30, 0 );
			PlayersManager.Instance.saveRecord( "Ann", 4, date );
			PlayersManager.Instance.saveRecord( "Bob", 9, date );
			PlayersManager.Instance.saveRecord( "Ann", 6, date );

			// The device's language changes before the next start.
			CultureInfo.CurrentCulture = new CultureInfo( "en-US" );
			Game.Start( prefs );
			Game.Click( Game.Page<MainPage>(), "btn_leaderBoard" );
			LeaderBoardDataCell[] rows = Game.Get<UITable>( Game.Page<LeaderboardPage>(), "table" ).GetChildList().Select( t => t.GetComponent<LeaderBoardDataCell>() ).ToArray();
			Assert.Equal( new[] { "Bob 9", "Ann 6", "Ann 4" }, rows.Select( r => Game.Label( r, "lb_playerName" ) + " " + Game.Label( r, "lb_score" ) ) );
			Assert.Equal( date, rows[1].RecordData.Date );
			Assert.Equal( "Ann 6", PlayersManager.Instance.LastRecord.Player.PlayerName + " " + PlayersManager.Instance.LastRecord.Score );
			// Ann's two records share one player, so three records give two players.
			Assert.Equal( 2, PlayersManager.Instance.NumOfPlayers );
			// The result page prefills the name field with the player of the last record.
			Assert.Equal( "Ann", Game.Get<UIInput>( ShowResult( 5 ), "in_playerName" ).value );
		}
		finally
		{
			// The culture is restored so it does not leak into other tests.
			CultureInfo.CurrentCulture = culture;
		}
	}
}
