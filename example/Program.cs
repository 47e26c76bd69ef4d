// The console player: the host's part. It starts the game and prints the screen, then reads one
// command a line (click N, type TEXT, wait S, quit) and prints the screen after each.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

static class Program
{
	static readonly List<GameObject> clickables = new List<GameObject>();
	static UIInput input;

	static void Main()
	{
		Host.Start();
		Host.Wait( 1f );
		Print();
		string line;
		while( ( line = Console.ReadLine() ) != null )
		{
			string[] words = line.Trim().Split( ' ', 2 );
			string rest = words.Length > 1 ? words[1] : "";
			int number;
			float seconds;
			if( words[0] == "quit" )
			{
				return;
			}
			else if( words[0] == "click" && int.TryParse( rest, out number ) && number >= 1 && number <= clickables.Count )
			{
				Host.Touch( clickables[number - 1] );
				Host.Wait( 1f );
			}
			else if( words[0] == "type" && input != null )
			{
				input.value = rest;
				Host.Wait( 1f );
			}
			else if( words[0] == "wait" && float.TryParse( rest, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds ) )
			{
				Host.Wait( seconds );
			}
			else
			{
				Console.WriteLine( "commands: click N (1 to " + clickables.Count + "), type TEXT" + ( input == null ? " (no input field here)" : "" ) + ", wait S, quit" );
				continue;
			}
			Print();
		}
	}

	/// <summary>Each drawn widget in scene order, clickables numbered, then the sounds played.</summary>
	static void Print()
	{
		clickables.Clear();
		input = null;
		Console.WriteLine( "------------------------------------------------------------ t=" + Time.time.ToString( "0.0", CultureInfo.InvariantCulture ) + "s" );
		foreach( GameObject root in Host.Roots )
		{
			Print( root.transform );
		}
		if( AudioSource.Played.Count > 0 )
		{
			Console.WriteLine( "sound: " + string.Join( ", ", AudioSource.Played ) );
			AudioSource.Played.Clear();
		}
	}

	static void Print( Transform t )
	{
		GameObject go = t.gameObject;
		if( !go.activeSelf )
		{
			return;
		}
		string text = Describe( go.GetComponent<UIWidget>() );
		if( go.GetComponent<BoxCollider>() != null )
		{
			clickables.Add( go );
			text = ( "[" + clickables.Count + "]" ).PadRight( 5 ) + ( text ?? go.name ).TrimStart();
		}
		if( go.GetComponent<UIInput>() != null )
		{
			input = go.GetComponent<UIInput>();
			text = "     input field (type TEXT):";
		}
		if( text != null )
		{
			Console.WriteLine( text );
		}
		for( int i = 0; i < t.childCount; i++ )
		{
			Print( t.GetChild( i ) );
		}
	}

	/// <summary>A label's text, with its colour where it is not white; a picture's name; null for
	/// what draws nothing or lies off the screen.</summary>
	static string Describe( UIWidget widget )
	{
		if( widget == null || Math.Abs( widget.transform.position.x ) > 10f || Math.Abs( widget.transform.position.y ) > 10f )
		{
			return null;
		}
		UILabel label = widget as UILabel;
		UISprite sprite = widget as UISprite;
		UI2DSprite picture = widget as UI2DSprite;
		if( label != null && label.text.Length > 0 )
		{
			Color c = label.color;
			bool white = c.r == 1f && c.g == 1f && c.b == 1f;
			return "     \"" + label.text + "\"" + ( white ? "" : string.Format( CultureInfo.InvariantCulture, "  (colour {0:0.##} {1:0.##} {2:0.##})", c.r, c.g, c.b ) );
		}
		if( sprite != null )
		{
			return "     <" + sprite.spriteName + ">" + ( sprite.fillAmount < 1f ? " " + Math.Round( sprite.fillAmount * 100 ) + "%" : "" );
		}
		if( picture != null && picture.sprite2D != null )
		{
			return "     picture: " + picture.sprite2D.name;
		}
		return null;
	}
}
