/*
 * Runs full-screen fades with one instance of the "FadeCanvas" resource, kept in single. The
 * static entry points create it only while single is empty, so calls made during a running fade
 * are ignored. Each fade goes to opaque black over ftime. It then either sends mfun to mobj or
 * loads SceneName, waits keeptime, fades back out and destroys itself, which empties single again.
 * LastSceneName remembers the scene that was left, so BackLastScene can return to it.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
public class FadeEffect : MonoBehaviour
{
	public Image fader;
	public GameObject mobj;
	public string mfun;
	public float ftime;
	public float keeptime;
	public static FadeEffect single;
	public string SceneName;
	public static string LastSceneName;
	void Start()
	{
		
	}
	



	
	// Update is called once per frame
	void Update ()
	{
	}
	void Change1()
	{
		Application.LoadLevel (SceneName);
		// SetUpdate(true) makes the tween ignore Time.timeScale, so fades still run while the game
		// is paused.
		fader.DOFade (0, ftime).SetEase (Ease.Linear).SetUpdate (true).OnComplete (FadeOver2).SetDelay(keeptime);
	}

	void FadeOver2()
	{
		Destroy (this.gameObject);
	}

	void FadeOver()
	{
		if (mobj != null)
			mobj.SendMessage (mfun);
		fader.DOFade (0, ftime).SetEase (Ease.Linear).SetUpdate (true).OnComplete (FadeOver2).SetDelay(keeptime);
	}

	public void StartFade()
	{
		
		// Alpha is reset to zero so every fade-in starts from fully clear.
		fader.color = new Color (0, 0, 0, 0);
		fader.DOFade (1, ftime).SetEase (Ease.Linear).SetUpdate (true).OnComplete (FadeOver);

	}
	public void StartFadeChangeScene()
	{

		fader.color = new Color (0, 0, 0, 0);
		fader.DOFade (1, ftime).SetEase (Ease.Linear).SetUpdate (true).OnComplete (Change1);

	}

	/// <summary>
	/// Unlike the scene-change entry points, this one does not mark the instance DontDestroyOnLoad
	/// and sets no scene.
	/// </summary>
	public static void DoFade(float ftime,GameObject messobj  = null, string messfun = "",float keeptime = 0)
	{
		if (FadeEffect.single == null) {
			FadeEffect.single = ((GameObject)Instantiate (Resources.Load ("FadeCanvas"))).GetComponent<FadeEffect> ();
			FadeEffect.single.ftime = ftime;
			FadeEffect.single.keeptime = keeptime;
			FadeEffect.single.mobj = messobj;
			FadeEffect.single.mfun = messfun;
			FadeEffect.single.StartFade ();
		}
		
		
	}
	public static void BackLastScene(float ftime = 0.5f ,float keeptime = 0.2f)
	{
		if (FadeEffect.single == null) {
			FadeEffect.single = ((GameObject)Instantiate (Resources.Load ("FadeCanvas"))).GetComponent<FadeEffect> ();
			DontDestroyOnLoad (FadeEffect.single);
			FadeEffect.single.ftime = ftime;
			FadeEffect.single.keeptime = keeptime;
			// The stored scene becomes the target and the current scene is stored in its place.
			// Coming to B from A, a call loads A and records B, so repeated calls swap between the
			// two scenes.
			FadeEffect.single.SceneName = FadeEffect.LastSceneName;
			FadeEffect.LastSceneName = Application.loadedLevelName;
			FadeEffect.single.StartFadeChangeScene ();

		}
	}
	public static void DoChangeScene(string sceneName = "",float ftime =  0.5f,float keeptime = 0.2f)
	{
		if (FadeEffect.single == null) {
			FadeEffect.single = ((GameObject)Instantiate (Resources.Load ("FadeCanvas"))).GetComponent<FadeEffect> ();
			DontDestroyOnLoad (FadeEffect.single);
			FadeEffect.single.ftime = ftime;
			FadeEffect.single.keeptime = keeptime;
			FadeEffect.single.SceneName = sceneName;
			// Records the current scene before leaving it, so BackLastScene can come back here.
			FadeEffect.LastSceneName = Application.loadedLevelName;
			FadeEffect.single.StartFadeChangeScene ();
		}
	}
}
