/*
 * Builds the game's whole scene in code once at start-up. Unity calls Load through
 * RuntimeInitializeOnLoadMethod; Load creates objects with Child, adds widgets and components
 * through the small factory helpers, and fills their fields by reflection with Set. The prefabs
 * are built first because the pages take them as field values. The main, question, result and
 * leaderboard pages follow, and each page component is kept for GameManager's pageList.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The game's scene as the scene file holds it: GameManager, the four pages with their parts, and
/// the prefabs under an inactive holder. Positions are in pixels of a 1280x720 screen whose root
/// scale makes it 2 units high. It is built under an inactive root that is activated last, so every
/// Awake sees its fields set, as on a scene load.
/// </summary>
public class GameScene
{
	[RuntimeInitializeOnLoadMethod]
	static void Load()
	{
		GameObject root = new GameObject( "UI Root" );
		root.SetActive( false );
		// The scale is 2/720 units per pixel. A child 360 pixels up sits 1 unit above the centre,
		// and the 10-unit limit in Program's Describe equals 3600 pixels.
		root.transform.localScale = Vector3.one * ( 2f / 720f );
		GameObject manager = Child( root, "GameManager", 0, 0 );
		GameObject prefabs = Child( root, "Prefabs", 0, 0 );
		// The holder is not activated here, so the templates stay inactive after the root is
		// switched on, and Program's Print skips them along with their children.
		prefabs.SetActive( false );

		// Prefabs
		AnsButton ansButton = Button<AnsButton>( prefabs, "AnsButton", "btn_answer", "", 250, 250, 0, 0 );
		Set( ansButton, "image2D", Widget<UI2DSprite>( ansButton.gameObject, "Picture", 200, 200, 0, 20 ) );
		PictureFrame pictureFrame = Button<PictureFrame>( prefabs, "PictureFrame", "picture_frame", "", 250, 250, 0, 0 );
		UIWidget frameButton = Widget<UIWidget>( pictureFrame.gameObject, "Button", 250, 250, 0, 0 );
		Set( pictureFrame, "button", frameButton, "image2D", Widget<UI2DSprite>( frameButton.gameObject, "Picture", 200, 200, 0, 20 ) );
		GameObject star = Sprite( prefabs, "Star", "star", 60, 60, 0, 0 ).gameObject;
		star.AddComponent<EarnedItem>();
		UIWidget row = Widget<UIWidget>( prefabs, "Row", 900, 60, 0, 0 );
		Set( row.gameObject.AddComponent<LeaderBoardDataCell>(),
			"lb_playerName", Label( row.gameObject, "Name", "", -300, 0 ),
			"lb_score", Label( row.gameObject, "Score", "", 100, 0 ),
			"lb_time", Label( row.gameObject, "Date", "", 300, 0 ),
			"normalColor", new Color( 1f, 1f, 1f, 1f ),
			"lastRecordColor", new Color( 1f, 0.8f, 0.2f, 1f ) );

		// Main page
		GameObject page = Child( root, "MainPage", 0, 0 );
		UIWidget logoArea = Widget<UIWidget>( page, "LogoArea", 800, 200, -400, 340 );
		Set( page.AddComponent<MainPage>(), "pageType", PageType.MainPage,
			"logoArea", logoArea,
			"app_name_sprite2D", Widget<UI2DSprite>( logoArea.gameObject, "AppName", 100, 100, 0, 0 ),
			"btn_startGame", Button<ClickButton>( page, "Btn_Start", "btn_start", "Start", 300, 100, 0, -50 ),
			"btn_leaderBoard", Button<ClickButton>( page, "Btn_Leaderboard", "btn_leaderboard", "Leaderboard", 300, 100, 0, -200 ) );
		PageControllerBase mainPage = page.GetComponent<MainPage>();

		// Question page
		page = Child( root, "QuestionPage", 0, 0 );
		UILabel question = Label( page, "Question", "", 0, 290 );
		ClickButton voice = Button<ClickButton>( page, "Btn_Voice", "btn_voice", "Voice", 100, 80, -560, 290 );
		TimerBar timer = Child( page, "Timer", 0, 0 ).AddComponent<TimerBar>();
		timer.bar = Sprite( timer.gameObject, "Bar", "timer_bar", 600, 20, 0, 230 );
		GameObject cornerStar = Sprite( page, "CornerStar", "star", 60, 60, 500, 320 ).gameObject;
		UILabel score = Label( page, "Score", "0", 560, 320 );
		GameObject container = Child( page, "QuestionContainer", 0, -40 );
		// A question's list index is its kind number minus one, matching QuestionTypeData: kinds 1
		// to 4 sit at indices 0 to 3 and Question8Object at index 7, with nulls at indices 4 to 6.
		List<QuestionObject> questions = new List<QuestionObject>
		{
			Question<Question1Object>( container, "Question1", ansButton, "grid" ),
			Question<Question2Object>( container, "Question2", ansButton, "table" ),
			Question<Question3Object>( container, "Question3", pictureFrame, "grid" ),
			Question<Question4Object>( container, "Question4", ansButton, "table" ),
			null, null, null,
			Question<Question8Object>( container, "Question8", ansButton, "grid" ),
		};
		Set( questions[1], "ansImage", Widget<UI2DSprite>( questions[1].gameObject, "AnsImage", 400, 400, -400, 0 ) );
		Set( questions[2], "questionImage", Widget<UI2DSprite>( questions[2].gameObject, "QuestionImage", 300, 300, -450, 0 ) );
		UIWidget pool = Widget<UIWidget>( questions[3].gameObject, "ImagePool", 700, 400, -250, 0 );
		// Question4's pictures go in a table with 0 columns, which UITable.Reposition lays out as
		// a single row padded 5 pixels on every side.
		Set( questions[3], "imagePoolContainer", pool, "imageTable", Table( pool.gameObject, "ImageTable", 0, new Vector2( 5f, 5f ) ) );
		Set( questions[7], "questionImage", Widget<UI2DSprite>( questions[7].gameObject, "QuestionImage", 300, 300, -450, 0 ) );
		// The correct and wrong marks start at -6000 pixels, about -16.7 units after the root
		// scale. That is past the 10-unit bound beyond which Describe prints nothing, so the marks
		// stay unseen until moved.
		Set( page.AddComponent<CoreGamePlay>(), "pageType", PageType.QuestionPage,
			"earnedStarPrefab", star,
			"questionOgjContainer", container.AddComponent<UIWidget>(),
			"questionObjList", questions,
			"lb_question", question,
			"btn_questionVoice", voice,
			"timer_UI", timer,
			"cornerStar", cornerStar,
			"lb_Score", score,
			"correctImage", Sprite( page, "CorrectImage", "right_mark", 150, 150, -6000, -6000 ),
			"wrongImage", Sprite( page, "WrongImage", "wrong_mark", 150, 150, -6000, -6000 ),
			"topPanel", Child( page, "TopPanel", 0, 0 ).AddComponent<UIPanel>() );
		PageControllerBase questionPage = page.GetComponent<CoreGamePlay>();

		// Result page
		page = Child( root, "ResultPage", 0, 0 );
		UIInput input = Child( page, "NameInput", 0, -50 ).AddComponent<UIInput>();
		// Setting label does not call UIInput.Refresh, so the label keeps its empty text until
		// value, defaultText or defaultColor is set.
		input.label = Label( input.gameObject, "Label", "", 0, 0 );
		ResultPage resultPage = page.AddComponent<ResultPage>();
		// Each change to input.value, such as Program's type command, runs
		// ResultPage.onInputChange through Host.Call. Add ignores a second delegate with the same
		// target and method.
		EventDelegate.Add( input.onChange, new EventDelegate( resultPage, "onInputChange" ) );
		Set( resultPage, "pageType", PageType.ResultPage,
			"lb_score", Label( page, "Score", "0", 0, 150 ),
			"in_playerName", input,
			"btn_finish", Button<ClickButton>( page, "Btn_Finish", "btn_finish", "Finish", 250, 100, -300, -250 ),
			"btn_again", Button<ClickButton>( page, "Btn_Again", "btn_again", "Again", 250, 100, 0, -250 ),
			"btn_leader", Button<ClickButton>( page, "Btn_Leaderboard", "btn_leaderboard", "Leaderboard", 250, 100, 300, -250 ) );

		// Leaderboard page
		page = Child( root, "LeaderboardPage", 0, 0 );
		logoArea = Widget<UIWidget>( page, "LogoArea", 600, 150, -300, 350 );
		UIScrollView scrollView = Scroll( page, "ScrollView", 1000, 450, 0, -60 );
		// The leaderboard table has one column with padding 0 and 2. Once UITable.Reposition runs,
		// a 60-pixel row takes 64 pixels, so row r sits at y = -2 - 64r; the third row, for
		// example, is at -130.
		Set( page.AddComponent<LeaderboardPage>(), "pageType", PageType.LeaderBoardPage,
			"logoArea", logoArea,
			"app_name_sprite2D", Widget<UI2DSprite>( logoArea.gameObject, "AppName", 100, 100, 0, 0 ),
			"btn_close", Button<ClickButton>( page, "Btn_Close", "btn_close", "Close", 150, 80, 540, 310 ),
			"scrollView", scrollView,
			"table", Table( scrollView.gameObject, "Table", 1, new Vector2( 0f, 2f ) ),
			"recordCellPrefab", row.gameObject );

		// At this point page still holds the leaderboard page. pageList keeps the order main,
		// question, result, leaderboard.
		Set( manager.AddComponent<GameManager>(),
			"pageList", new List<PageControllerBase> { mainPage, questionPage, resultPage, page.GetComponent<LeaderboardPage>() },
			"coreGameplay", questionPage,
			"app_name_people", Resources.Load<Sprite>( "app_name_people" ) );
		root.SetActive( true );
	}

	/// <summary>
	/// A question object with its scroll view, its grid or table of answers, and the answer prefab.
	/// </summary>
	static T Question<T>( GameObject parent, string name, ClickButton prefab, string layout ) where T : QuestionObject
	{
		GameObject go = Child( parent, name, 0, 0 );
		UIScrollView scrollView = Scroll( go, "ScrollView", 1200, 400, 0, 0 );
		// The layout word picks the container: "grid" gives a UIGrid 450 pixels left of the scroll
		// view's centre, and any other word gives a two-column UITable padded 10 pixels.
		Component answers = layout == "grid" ? (Component)Child( scrollView.gameObject, "Grid", -450, 0 ).AddComponent<UIGrid>()
			: Table( scrollView.gameObject, "Table", 2, new Vector2( 10f, 10f ) );
		T question = go.AddComponent<T>();
		// The layout word is also the name of the field it fills, so it must name a field of T or
		// of one of its bases, or Set throws.
		Set( question, "scrollView", scrollView, layout, answers, "imgButtonPrefab", prefab.gameObject, "imageAnsList", new List<AnsButton>() );
		return question;
	}

	static GameObject Child( GameObject parent, string name, float x, float y )
	{
		GameObject go = new GameObject( name );
		go.transform.parent = parent.transform;
		// The position is set after parenting so it is read as pixels relative to the parent;
		// assigning transform.parent keeps the world position instead.
		go.transform.localPosition = new Vector3( x, y );
		return go;
	}

	static T Widget<T>( GameObject parent, string name, int width, int height, float x, float y ) where T : UIWidget
	{
		T widget = Child( parent, name, x, y ).AddComponent<T>();
		widget.width = width;
		widget.height = height;
		return widget;
	}

	static UILabel Label( GameObject parent, string name, string text, float x, float y )
	{
		UILabel label = Widget<UILabel>( parent, name, 400, 60, x, y );
		label.text = text;
		return label;
	}

	static UISprite Sprite( GameObject parent, string name, string spriteName, int width, int height, float x, float y )
	{
		UISprite sprite = Widget<UISprite>( parent, name, width, height, x, y );
		sprite.spriteName = spriteName;
		return sprite;
	}

	/// <summary>
	/// A button: its picture is the widget that sizes its collider, with the word label on it.
	/// </summary>
	static T Button<T>( GameObject parent, string name, string spriteName, string word, int width, int height, float x, float y ) where T : ClickButton
	{
		GameObject go = Sprite( parent, name, spriteName, width, height, x, y ).gameObject;
		T button = go.AddComponent<T>();
		// The word label's y is -height / 2 + 20 in integer division: a 100-pixel button puts it
		// at -30, and a 250-pixel button at -105.
		Set( button, "lb_word", Label( go, "Word", word, 0, -height / 2 + 20 ) );
		return button;
	}

	static UIScrollView Scroll( GameObject parent, string name, float width, float height, float x, float y )
	{
		GameObject go = Child( parent, name, x, y );
		// The panel is added first so that the scroll view's panel property finds it. viewSize is
		// private, so it is filled through Set. UIScrollView's Awake records its start position at
		// activation, after Child has placed it.
		Set( go.AddComponent<UIPanel>(), "viewSize", new Vector2( width, height ) );
		return go.AddComponent<UIScrollView>();
	}

	static UITable Table( GameObject parent, string name, int columns, Vector2 padding )
	{
		UITable table = Child( parent, name, 0, 0 ).AddComponent<UITable>();
		table.columns = columns;
		table.padding = padding;
		return table;
	}

	/// <summary>
	/// Sets fields by name, in pairs of name and value, whatever their access, as a scene load does.
	/// </summary>
	static void Set( object target, params object[] pairs )
	{
		for( int i = 0; i < pairs.Length; i += 2 )
		{
			FieldInfo field = null;
			// The loop walks from the runtime type up through its base types with DeclaredOnly,
			// because GetField on a derived type does not return a base class's private field. If
			// no type declares the name, type becomes null and the next GetField throws a
			// NullReferenceException.
			for( System.Type type = target.GetType(); field == null; type = type.BaseType )
			{
				field = type.GetField( (string)pairs[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly );
			}
			// The value is always pairs[i + 1], so pairs must have an even length. SetValue throws
			// an ArgumentException when the value's type does not fit the field.
			field.SetValue( target, pairs[i + 1] );
		}
	}
}
