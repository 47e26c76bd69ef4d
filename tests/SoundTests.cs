/*
 * Tests the sound manager's singleton with two xUnit tests, each of which starts the game first.
 * One test builds a temporary zip bundle from two shipped WAV files under new names, then checks
 * preloading, playback, the error-stream listing and unloading. The other takes background music
 * through pause, resume, stop, play and a timed fade, and then checks which effects play and get
 * cached.
 */
using System.IO;
using System.IO.Compression;
using System.Linq;
using UnityEngine;
using Xunit;

public class SoundTests
{
	[Fact]
	public void APreloadedBundleFillsTheCachesIsListedAndUnloads()
	{
		Game.Start();
		// A unique file name keeps repeated or parallel runs from opening the same bundle.
		string bundle = Path.Combine( Path.GetTempPath(), "quiz-test-bundle-" + System.Guid.NewGuid() + ".zip" );
		using( ZipArchive zip = ZipFile.Open( bundle, ZipArchiveMode.Create ) )
		{
			zip.CreateEntryFromFile( Path.Combine( System.AppContext.BaseDirectory, "Resources/Sound/bgmusic/BGM001.wav" ), "assets/sound/bgmusic/bgm002.wav" );
			zip.CreateEntryFromFile( Path.Combine( System.AppContext.BaseDirectory, "Resources/Sound/sfx/SFX001.wav" ), "assets/sound/sfx/sfx009.wav" );
		}
		SoundManger sound = SoundManger.Instance;
		sound.Preload( bundle );
		Assert.Equal( "bgm002", sound.bgmDict["bgm002.wav"].name );
		SoundManger.PlaySound( "sfx009.wav" );
		Assert.Equal( "sfx009", AudioSource.Played.Last() );

		StringWriter log = new StringWriter();
		TextWriter standardError = System.Console.Error;
		// The listing is written to the error stream, so the stream is captured here and restored
		// before the asserts.
		System.Console.SetError( log );
		sound.PrintLoadedSound();
		System.Console.SetError( standardError );
		Assert.Contains( "BGM:2", log.ToString() );
		Assert.Contains( "bgm002.wav", log.ToString() );
		Assert.Contains( "sfx009.wav", log.ToString() );

		sound.UnloadAll();
		Assert.Empty( sound.bgmDict );
		Assert.Empty( sound.sfxDict );
		Assert.Empty( sound.soundBundles );
	}

	[Fact]
	public void MusicStopsPausesResumesAndFadesAndEffectsAreCachedOnFirstPlay()
	{
		Game.Start();
		AudioSource music = Game.Get<AudioSource>( SoundManger.Instance, "bgmAudioSource" );
		SoundManger.PauseBackgroundMusic();
		Assert.False( music.isPlaying );
		SoundManger.ResumeBackgroundMusic();
		Assert.True( music.isPlaying );
		SoundManger.StopBackgroundMusic();
		Assert.False( music.isPlaying );
		SoundManger.PlayBackgroundMusic( "BGM001" );
		Assert.True( music.isPlaying );
		SoundManger.BGM_FadeOut( 0.5f );
		Host.Wait( 0.3f );
		// At 0.3 s into a 0.5 s fade, the volume should be strictly between silent and full. By
		// 0.8 s in total, the track should have stopped and the volume should be reset to 1.
		Assert.InRange( music.volume, 0.01f, 0.99f );
		Host.Wait( 0.5f );
		Assert.False( music.isPlaying );
		Assert.Equal( 1f, music.volume );

		AudioSource.Played.Clear();
		SoundManger.PlaySound( "Missing" );
		SoundManger.PlaySound( SoundManger.SoundEffectKey.WrongAns );
		SoundManger.PlaySound( "SFX004" );
		Assert.Equal( new[] { "SFX004", "SFX004" }, AudioSource.Played );
		Assert.Equal( new[] { "SFX004" }, SoundManger.Instance.sfxDict.Keys );
	}
}
