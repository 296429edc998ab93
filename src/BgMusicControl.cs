/*
 * Lazily creates one persistent music player. The first GetInstance call builds a GameObject with
 * this component and a looping AudioSource, and keeps it across scene loads. Later calls return
 * that same object.
 */
using UnityEngine;

/// <summary>
/// The background music, kept across scenes.
/// </summary>
public class BgMusicControl : MonoBehaviour
{
    private static BgMusicControl _instance;
    public AudioSource music;

    public static BgMusicControl GetInstance()
    {
        if (_instance == null)
        {
            GameObject go = new GameObject("BgMusic");
            _instance = go.AddComponent<BgMusicControl>();
            _instance.music = go.AddComponent<AudioSource>();
            _instance.music.loop = true;
            DontDestroyOnLoad(go);
        }
        return _instance;
    }

    public void PlayBgMusic(float soundVolume, bool forceStop)
    {
        music.volume = soundVolume;
        // Without forceStop, playback starts only when the track is not already playing, so
        // repeated calls never restart it.
        if (forceStop)
        {
            music.Stop();
        }
        else if (!music.isPlaying)
        {
            music.Play();
        }
    }
}
