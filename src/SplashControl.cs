/*
 * Starts loading the gamecover scene asynchronously and starts background music, forcing it to
 * stop when Main reports music off.
 */
using UnityEngine;

public class SplashControl : MonoBehaviour {

    // Use this for initialization
    void Start () {
        Application.LoadLevelAsync("gamecover");
        BgMusicControl.GetInstance().PlayBgMusic(soundVolume: 1, forceStop: !Main.GetSingle().isMusicOn);
	}
	
}
