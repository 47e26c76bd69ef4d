/*
 * Passes each message unchanged to Unity's Debug.Log.
 */
using UnityEngine;

public class GameConfig
{
	public static void Log( string message )
	{
		Debug.Log( message );
	}
}
