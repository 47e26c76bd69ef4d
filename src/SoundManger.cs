/*
 * A single audio manager with three AudioSources: looping background music, one-shot effects, and
 * a question voice that replaces any voice already playing. Static methods go through Instance,
 * which finds or creates the "_soundManager" object, adds any missing sources, and keeps it across
 * scene loads. Enum keys map to file names, and clips are cached by name in bgmDict and sfxDict.
 * Those caches are filled ahead of time by Preload from an asset bundle file, or on a first play
 * through AssetManager. UnloadAll releases the bundles and every cached clip.
 */
using System.IO;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Text;

public class SoundManger : MonoBehaviour {

    public enum BackgroundMusicKey {
        BGM001 = 0,
    }

    /// <summary>
    /// None and BGM001 have no file mapping, so PlaySound with either does nothing.
    /// </summary>
    public enum SoundEffectKey {
        None = 0,
        BGM001 = 1,
        Click_Sound = 2,
        Earn_Star = 3,
        CorrectAns = 4,
        WrongAns = 5,
        Result_StarCounting = 6,
        Result_CroedYelling = 7,
        Paper_Flipping = 8,
        NextQuestion = 9,
    }

    protected Dictionary<BackgroundMusicKey, string> dict_BGMFileNameMapping = new Dictionary<BackgroundMusicKey, string> {
        { BackgroundMusicKey.BGM001,  "BGM001" },
    };

    /// <summary>
    /// Earn_Star and CorrectAns map to the same file, so they share one cached clip.
    /// </summary>
    protected Dictionary<SoundEffectKey, string> dict_SoundEffectFileNameMapping = new Dictionary<SoundEffectKey, string> {
        { SoundEffectKey.Click_Sound, "SFX001" },
        { SoundEffectKey.Earn_Star, "SFX003" },
        { SoundEffectKey.CorrectAns, "SFX003" },
        { SoundEffectKey.WrongAns, "SFX004" },
        { SoundEffectKey.Result_StarCounting, "SFX005" },
        { SoundEffectKey.Result_CroedYelling, "SFX006" },
        { SoundEffectKey.Paper_Flipping, "SFX007" },
        { SoundEffectKey.NextQuestion, "SFX008" },
    };

    [SerializeField] protected AudioSource bgmAudioSource;
    [SerializeField] protected AudioSource sfxAudioSource;
    [SerializeField] protected AudioSource questionAudioSource;

    public Dictionary<string, AudioClip> bgmDict = new Dictionary<string, AudioClip>();
    public Dictionary<string, AudioClip> sfxDict = new Dictionary<string, AudioClip>();
    public Dictionary<string, AssetBundle> soundBundles = new Dictionary<string, AssetBundle>();

    private static SoundManger _instance;
    public static SoundManger Instance {
        get {
            // Created on first use. An existing object named "_soundManager" is reused, and NGUI's
            // AddMissingComponent returns the SoundManger already on it or adds one.
            if (_instance == null) {
                GameObject smGO = GameObject.Find("_soundManager");
                if (smGO == null) {
                    smGO = new GameObject("_soundManager");
                }
                _instance = NGUITools.AddMissingComponent<SoundManger>(smGO);

                // Sources set in the inspector are kept; only missing ones are added, each at full
                // volume.
                if (_instance.bgmAudioSource == null) {
                    _instance.bgmAudioSource = smGO.AddComponent<AudioSource>();
                    _instance.bgmAudioSource.loop = true;
                    _instance.bgmAudioSource.volume = 1;
                }

                if (_instance.sfxAudioSource == null) {
                    _instance.sfxAudioSource = smGO.AddComponent<AudioSource>();
                    _instance.sfxAudioSource.loop = false;
                    _instance.sfxAudioSource.volume = 1;
                }

                if (_instance.questionAudioSource == null) {
                    _instance.questionAudioSource = smGO.AddComponent<AudioSource>();
                    _instance.questionAudioSource.loop = false;
                    _instance.questionAudioSource.volume = 1;
                }

                DontDestroyOnLoad(smGO);
            }

            return _instance;
        }
    }

    public static void PlaySound(string soundName) {
        Instance.PlaySoundWithName(soundName);
    }

    public static void PlaySound(SoundEffectKey key) {
        Instance.PlaySoundWithKey(key);
    }

    private void PlaySoundWithName(string soundName) {
        // Only carriage returns and line feeds are trimmed, not spaces. For example, "SFX001\r\n"
        // becomes "SFX001" and then matches the cache key.
        soundName = soundName.TrimEnd('\r', '\n');
        soundName = soundName.TrimStart('\r', '\n');

        if (sfxDict.ContainsKey(soundName)) {
            var clip = sfxDict[soundName];
            PlaySFX(clip);
        }
        else {
            // On a cache miss the clip is loaded, cached and played.
            StartCoroutine(
                playSoundAfterLoaded(soundName)
            );
        }
    }

    private void PlaySoundWithKey(SoundEffectKey key) {
        if (dict_SoundEffectFileNameMapping.ContainsKey(key)) {
            var soundName = dict_SoundEffectFileNameMapping[key];
            PlaySoundWithName(soundName);
        }
    }

    private void PlaySFX(AudioClip clip) {
        // Nothing plays when the volume is 0. PlayOneShot lets effects overlap on the one source.
        if (sfxAudioSource != null && clip != null && sfxAudioSource.volume > 0) {
            sfxAudioSource.PlayOneShot(clip);
        }
    }

    private void PlayQuestionSound(AudioClip clip) {
        if (questionAudioSource != null) {
            // A voice still playing is stopped even when the new clip is null.
            if (questionAudioSource.isPlaying)
                questionAudioSource.Stop();

            if (clip != null && questionAudioSource.volume > 0)
                questionAudioSource.PlayOneShot(clip);
        }
    }

    IEnumerator playSoundAfterLoaded(string soundName) {
        bool cannotFindSound = true;
        // The load happens at once, not across frames. Only a clip longer than zero seconds is
        // cached and played; otherwise nothing plays, and the next call tries to load it again.
        var ac = AssetManager.SoundClip(soundName);
        if (ac != null) {
            if (ac.length.CompareTo(0f) > 0) {
                cannotFindSound = false;
                sfxDict[soundName] = ac;
                PlaySFX(ac);
            }
        }
        yield break;
    }

    public static void PlayBackgroundMusic(BackgroundMusicKey key, bool isLoop = true) {
        Instance.PlayBackgroundMusicWithKey(key, isLoop);
    }

    public static void PlayBackgroundMusic(string soundName) {
        Instance.PlayBackgroundMusicWithName(soundName);
    }

    public static void StopBackgroundMusic() {
        Instance.StopCurrentBackgroundMusic();
    }

    public static void PauseBackgroundMusic() {
        Instance.PauseCurrentBackgroundMusic();
    }

    public static void ResumeBackgroundMusic() {
        Instance.ResumeCurrentBackgroundMusic();
    }

    public static void BGM_FadeOut(float durnation = 1f) {
        // The fade runs as a coroutine on the singleton, whatever called it.
        Instance.StartCoroutine(Instance.AudioSource_VolumnFade(0f, durnation, Instance.bgmAudioSource));
    }

    public static void SFX_FadeOut(float durnation = 0.5f) {
        Instance.StartCoroutine(Instance.AudioSource_VolumnFade(0f, durnation, Instance.sfxAudioSource));
    }

    public static void PlayQuestionSoundByClip(AudioClip clip) {
        Instance.PlayQuestionSound(clip);
    }

    /// <summary>
    /// Fades volume linearly from its current value to vol, one step per frame, then stops the
    /// source and sets volume back to 1 so the next play starts loud. For example, begin 1 and
    /// duration 1 give about 0.75 after 0.25 s. A duration of 0 skips the loop and stops at once.
    /// </summary>
    public IEnumerator AudioSource_VolumnFade(float vol, float durnation, AudioSource audioS) {
        float begin = audioS.volume;
        float start = Time.time;
        float time = 0;
        while (time < durnation) {
            time += Time.deltaTime;
            audioS.volume = Mathf.Lerp(begin, vol, time / durnation);
            yield return new WaitForEndOfFrame();
        }
        audioS.Stop();
        audioS.volume = 1;
    }

    private void PlayBackgroundMusicWithKey(BackgroundMusicKey key, bool isLoop = true) {
        PlayBackgroundMusicWithName(dict_BGMFileNameMapping[key], isLoop);
    }

    private void PlayBackgroundMusicWithName(string soundName, bool isLoop = true) {
        soundName = soundName.TrimEnd('\r', '\n');
        soundName = soundName.TrimStart('\r', '\n');

        if (bgmAudioSource == null) {
            // A source added here keeps its default settings until PlayBGM sets clip and loop.
            bgmAudioSource = gameObject.AddComponent<AudioSource>();
        }
        else if (bgmAudioSource.isActiveAndEnabled && bgmAudioSource.isPlaying) {
            // Compares the playing clip's name with the sound name; if they match, music keeps
            // playing.
            if (bgmAudioSource.clip.name == soundName)
                return;

            // Stopping also disables the source; PlayBGM enables it again.
            StopBackgroundMusic();
        }

        // Every new track starts at full volume.
        bgmAudioSource.volume = 1;

        if (bgmDict.ContainsKey(soundName)) {
            PlayBGM(bgmDict[soundName], isLoop);
        }
        else {
            StartCoroutine(
                playBgMusicAfterLoaded(soundName, isLoop)
            );
        }
    }

    private void PlayBGM(AudioClip clip, bool isLoop) {
        if (bgmAudioSource != null && clip != null) {
            bgmAudioSource.enabled = true;
            bgmAudioSource.clip = clip;
            bgmAudioSource.loop = isLoop;
            bgmAudioSource.Play();
        }
    }

    public void StopCurrentBackgroundMusic() {
        if (bgmAudioSource != null) {
            bgmAudioSource.Stop();
            // A disabled source fails the isActiveAndEnabled check, so the next play skips the
            // same-clip comparison.
            bgmAudioSource.enabled = false;
        }
    }

    public void PauseCurrentBackgroundMusic() {
        bgmAudioSource.Pause();
    }

    public void ResumeCurrentBackgroundMusic() {
        if (bgmAudioSource != null) {
            bgmAudioSource.UnPause();
        }
    }

    IEnumerator playBgMusicAfterLoaded(string soundName, bool isLoop) {
        bool cannotFindSound = true;
        var ac = AssetManager.BackgroundMusicClip(soundName);
        if (ac != null) {
            if (ac.length.CompareTo(0f) > 0) {
                cannotFindSound = false;
                // Cached under the trimmed name, so a later request finds it without loading
                // again.
                bgmDict[soundName] = ac;
                PlayBGM(ac, isLoop);
            }
        }
        yield break;
    }

    public IEnumerator LoadSoundBundle() {
        yield return null;
    }

    /// <summary>
    /// A bundle file is read once per path. Each AudioClip in it is stored under its file name, the
    /// last part of its asset path; clips in a folder whose path ends in "bgmusic" go to bgmDict,
    /// and all others go to sfxDict.
    /// </summary>
    public void Preload(string path) {
        if (!soundBundles.ContainsKey(path) && File.Exists(path)) {
            byte[] data = File.ReadAllBytes(path);
            var assetBundle = AssetBundle.LoadFromMemory(data);

            foreach (var assetname in assetBundle.GetAllAssetNames()) {
                // FileInfo is used here only to split the asset path into file name and folder.
                FileInfo fn = new FileInfo(assetname);
                string name = fn.Name;
                var clip = assetBundle.LoadAsset<AudioClip>(assetname);
                if (clip != null) {
                    if (fn.DirectoryName.EndsWith("bgmusic")) {
                        bgmDict[name] = clip;
                    }
                    else {
                        sfxDict[name] = clip;
                    }
                }
            }
            // The bundle is kept so UnloadAll can release it later.
            soundBundles[path] = assetBundle;

        }
    }

    /// <summary>
    /// Unload(true) releases each bundle along with its loaded assets. The cached clips are then
    /// destroyed and both caches cleared, so the next play loads again.
    /// </summary>
    public void UnloadAll() {
        foreach (var kp in soundBundles) {
            kp.Value.Unload(true);
        }
        soundBundles.Clear();
        foreach (var kp in bgmDict) {
            Destroy(kp.Value);
        }
        bgmDict.Clear();
        foreach (var kp in sfxDict) {
            Destroy(kp.Value);
        }
        sfxDict.Clear();
    }

    [ContextMenu("PrintLoadedSound")]
    public void PrintLoadedSound() {
        StringBuilder sb = new StringBuilder();
        sb.AppendLine("BGM:" + bgmDict.Count);
        foreach (string key in bgmDict.Keys) {
            sb.AppendLine(key);
        }
        NGUIDebug.Log(sb.ToString());
        // Setting Length to 0 empties the builder, so the effects list is logged apart from the
        // music list.
        sb.Length = 0;
        sb.AppendLine("SFX:" + sfxDict.Count);
        foreach (string key in sfxDict.Keys) {
            sb.AppendLine(key);
        }
        NGUIDebug.Log(sb.ToString());
    }
}
