// Stand-in for the Unity engine's PlayerPrefs: strings and ints kept in one JSON file, written on
// every change, so a later run sees what an earlier one saved. The file is the one the environment
// variable PLAYERPREFS_FILE names, else ~/.local/share/quiz-game/playerprefs.json.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		private class Store
		{
			public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
			public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
		}

		private static Store store;
		private static string storePath;

		private static string FilePath
		{
			get
			{
				string path = Environment.GetEnvironmentVariable( "PLAYERPREFS_FILE" );
				return string.IsNullOrEmpty( path ) ? Path.Combine( Environment.GetFolderPath( Environment.SpecialFolder.LocalApplicationData ), "quiz-game", "playerprefs.json" ) : path;
			}
		}

		private static Store Current
		{
			get
			{
				if( store == null || storePath != FilePath )
				{
					storePath = FilePath;
					store = File.Exists( storePath ) ? JsonSerializer.Deserialize<Store>( File.ReadAllText( storePath ) ) : new Store();
				}
				return store;
			}
		}

		/// <summary>The next read goes to the file again, as in a new run.</summary>
		internal static void Forget()
		{
			store = null;
		}

		public static string GetString( string key )
		{
			string value;
			return Current.strings.TryGetValue( key, out value ) ? value : "";
		}

		public static int GetInt( string key )
		{
			int value;
			return Current.ints.TryGetValue( key, out value ) ? value : 0;
		}

		public static void SetString( string key, string value )
		{
			Current.strings[key] = value;
			Save();
		}

		public static void SetInt( string key, int value )
		{
			Current.ints[key] = value;
			Save();
		}

		private static void Save()
		{
			Directory.CreateDirectory( Path.GetDirectoryName( Path.GetFullPath( storePath ) ) );
			File.WriteAllText( storePath, JsonSerializer.Serialize( store ) );
		}
	}
}
