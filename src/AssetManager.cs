using UnityEngine;

/// <summary>
/// Loads the sound clips from Resources; null when the file is missing.
/// </summary>
public class AssetManager
{
	public static AudioClip SoundClip( string name )
	{
		return Resources.Load<AudioClip>( "Sound/sfx/" + name );
	}

	public static AudioClip BackgroundMusicClip( string name )
	{
		return Resources.Load<AudioClip>( "Sound/bgmusic/" + name );
	}
}
