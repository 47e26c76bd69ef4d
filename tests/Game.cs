using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior( DisableTestParallelization = true )]

/// <summary>Starts the game as the console player does and reaches into it as a player would.</summary>
static class Game
{
	/// <summary>A fresh run: singletons cleared, an empty scene, PlayerPrefs in the given file
	/// (a new temporary one by default), the start, and one second of play.</summary>
	public static string Start( string prefsFile = null )
	{
		prefsFile = prefsFile ?? Path.Combine( Path.GetTempPath(), "quiz-test-" + Guid.NewGuid() + ".json" );
		Environment.SetEnvironmentVariable( "PLAYERPREFS_FILE", prefsFile );
		foreach( Type type in new[] { typeof( GameManager ), typeof( SoundManger ), typeof( PlayersManager ) } )
		{
			type.GetField( "_instance", BindingFlags.Static | BindingFlags.NonPublic ).SetValue( null, null );
		}
		Host.Reset();
		Host.Start();
		Host.Wait( 1f );
		return prefsFile;
	}

	public static T Page<T>() where T : PageControllerBase
	{
		return (T)GameManager.Instance.pageList.Single( p => p is T );
	}

	public static T Get<T>( object target, string field )
	{
		for( Type type = target.GetType(); ; type = type.BaseType )
		{
			FieldInfo info = type.GetField( field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly );
			if( info != null )
			{
				return (T)info.GetValue( target );
			}
		}
	}

	public static void Click( Component target, float wait = 1f )
	{
		Assert.True( Host.Touch( target.gameObject ) );
		Host.Wait( wait );
	}

	public static void Click( object page, string button, float wait = 1f )
	{
		Click( Get<ClickButton>( page, button ), wait );
	}

	public static CoreGamePlay Core { get { return Page<CoreGamePlay>(); } }

	public static QuestionObject Current { get { return Get<QuestionObject>( Core, "currentQuestionObject" ); } }

	public static QuestionType TypeOf( QuestionObject question )
	{
		return Get<QuestionTypeData>( question, "data" ).Type;
	}

	public static List<AnsButton> Buttons( QuestionObject question )
	{
		return Get<List<AnsButton>>( question, "imageAnsList" );
	}

	/// <summary>Goes from the main page to a new round until its first question is of the given type.</summary>
	public static QuestionObject Draw( QuestionType type )
	{
		do
		{
			GameManager.Instance.changeToPage( PageType.MainPage );
			GameManager.Instance.changeToPage( PageType.QuestionPage );
		}
		while( TypeOf( Current ) != type );
		Host.Wait( 0.2f );
		return Current;
	}

	/// <summary>What a player sees: the asked person's picture, place or count.</summary>
	public static bool IsRight( QuestionObject question, AnsButton button )
	{
		KeyNounData ans = question.Ans;
		if( button.AnsData is int )
		{
			UITable table = Get<UITable>( question, "imageTable" );
			return (int)button.AnsData == table.GetChildList().Count( t => t.GetComponent<UI2DSprite>().sprite2D.name == ans.ImageFile );
		}
		if( button.AnsData is ImageLocationData )
		{
			return ans.LocationList.Contains( (ImageLocationData)button.AnsData );
		}
		return button.AnsData == ans;
	}

	public static string Label( object target, string field )
	{
		return Get<UILabel>( target, field ).text;
	}
}
