// Stand-in for the PlayerPrefsX helper: a string array kept in PlayerPrefs as one JSON string.
using System.Text.Json;
using UnityEngine;

public static class PlayerPrefsX
{
	public static void SetStringArray( string key, string[] stringArray )
	{
		PlayerPrefs.SetString( key, JsonSerializer.Serialize( stringArray ) );
	}

	/// <summary>An empty array when the key holds nothing.</summary>
	public static string[] GetStringArray( string key )
	{
		string text = PlayerPrefs.GetString( key );
		return text.Length == 0 ? new string[0] : JsonSerializer.Deserialize<string[]>( text );
	}
}
