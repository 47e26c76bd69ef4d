// Stand-in for the Unity engine's assets and sound (Resources, Sprite, Texture2D, AudioClip,
// AudioSource, AssetBundle). Pictures are PNG files and sounds WAV files: a Sprite's size is read
// from the PNG header, a clip's length from the WAV header. Nothing is drawn or heard; the speaker
// records what it plays, so the console player can show it.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
	public class Texture2D : Object
	{
		public int width;
		public int height;
	}

	public class Sprite : Object
	{
		public Texture2D texture;
		public Rect rect;
	}

	public class AudioClip : Object
	{
		public float length { get; private set; }

		/// <summary>A clip from WAV bytes: length is the data size over the byte rate.</summary>
		internal static AudioClip FromWav( string name, byte[] bytes )
		{
			int byteRate = 0;
			int dataSize = 0;
			for( int at = 12; at + 8 <= bytes.Length; at += 8 + BitConverter.ToInt32( bytes, at + 4 ) )
			{
				string id = System.Text.Encoding.ASCII.GetString( bytes, at, 4 );
				if( id == "fmt " )
				{
					byteRate = BitConverter.ToInt32( bytes, at + 16 );
				}
				else if( id == "data" )
				{
					dataSize = BitConverter.ToInt32( bytes, at + 4 );
				}
			}
			AudioClip clip = new AudioClip();
			clip.name = name;
			clip.length = byteRate > 0 ? (float)dataSize / byteRate : 0f;
			return clip;
		}
	}

	public static class Resources
	{
		/// <summary>The asset at Resources/&lt;path&gt; beside the program: a Sprite from .png, an
		/// AudioClip from .wav; null when there is none.</summary>
		public static T Load<T>( string path ) where T : Object
		{
			string file = Path.Combine( AppContext.BaseDirectory, "Resources", path ) + ( typeof( T ) == typeof( Sprite ) ? ".png" : ".wav" );
			return File.Exists( file ) ? (T)Asset( typeof( T ), Path.GetFileName( path ), File.ReadAllBytes( file ) ) : null;
		}

		internal static Object Asset( Type type, string name, byte[] bytes )
		{
			if( type == typeof( AudioClip ) )
			{
				return AudioClip.FromWav( name, bytes );
			}
			if( type != typeof( Sprite ) )
			{
				return null;
			}
			Texture2D texture = new Texture2D();
			texture.name = name;
			texture.width = BigEndian( bytes, 16 );
			texture.height = BigEndian( bytes, 20 );
			Sprite sprite = new Sprite();
			sprite.name = name;
			sprite.texture = texture;
			sprite.rect = new Rect( texture.width, texture.height );
			return sprite;
		}

		private static int BigEndian( byte[] bytes, int at )
		{
			return bytes[at] << 24 | bytes[at + 1] << 16 | bytes[at + 2] << 8 | bytes[at + 3];
		}
	}

	/// <summary>A speaker: it plays for the clip's length (for ever when looping) in game time.</summary>
	public class AudioSource : Behaviour
	{
		/// <summary>The names of the clips played since the host last emptied it.</summary>
		public static readonly List<string> Played = new List<string>();

		private double until;
		private double pausedLeft = -1;

		public AudioClip clip { get; set; }
		public bool loop { get; set; }
		public float volume { get; set; } = 1f;

		public bool isPlaying { get { return enabled && pausedLeft < 0 && Host.time < until; } }

		public void Play()
		{
			if( Sound( clip ) )
			{
				until = loop ? double.MaxValue : Host.time + clip.length;
			}
		}

		public void PlayOneShot( AudioClip clip )
		{
			if( Sound( clip ) )
			{
				until = Math.Max( until, Host.time + clip.length );
			}
		}

		private bool Sound( AudioClip clip )
		{
			if( clip == null || !isActiveAndEnabled )
			{
				return false;
			}
			Played.Add( clip.name );
			pausedLeft = -1;
			return true;
		}

		public void Stop()
		{
			until = 0;
			pausedLeft = -1;
		}

		public void Pause()
		{
			if( isPlaying )
			{
				pausedLeft = until - Host.time;
			}
		}

		public void UnPause()
		{
			if( pausedLeft >= 0 )
			{
				until = Host.time + pausedLeft;
				pausedLeft = -1;
			}
		}
	}

	/// <summary>A bundle file is a zip of asset files, each entry named by its path.</summary>
	public class AssetBundle : Object
	{
		private readonly Dictionary<string, byte[]> entries = new Dictionary<string, byte[]>();
		private readonly List<Object> loaded = new List<Object>();

		public static AssetBundle LoadFromMemory( byte[] binary )
		{
			AssetBundle bundle = new AssetBundle();
			using( ZipArchive zip = new ZipArchive( new MemoryStream( binary ) ) )
			{
				foreach( ZipArchiveEntry entry in zip.Entries )
				{
					if( entry.Name.Length > 0 )
					{
						MemoryStream bytes = new MemoryStream();
						using( Stream stream = entry.Open() )
						{
							stream.CopyTo( bytes );
						}
						bundle.entries[entry.FullName] = bytes.ToArray();
					}
				}
			}
			return bundle;
		}

		public string[] GetAllAssetNames()
		{
			return new List<string>( entries.Keys ).ToArray();
		}

		public T LoadAsset<T>( string name ) where T : Object
		{
			byte[] bytes;
			if( !entries.TryGetValue( name, out bytes ) )
			{
				return null;
			}
			T asset = (T)Resources.Asset( typeof( T ), Path.GetFileNameWithoutExtension( name ), bytes );
			loaded.Add( asset );
			return asset;
		}

		/// <summary>Drops the files; with true, the assets loaded from them are destroyed too.</summary>
		public void Unload( bool unloadAllLoadedObjects )
		{
			entries.Clear();
			if( unloadAllLoadedObjects )
			{
				foreach( Object asset in loaded )
				{
					asset.destroyed = true;
				}
			}
			loaded.Clear();
		}
	}
}
