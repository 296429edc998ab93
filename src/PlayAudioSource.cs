/*
 * Plays or stops one AudioSource; Reset, run by the editor, picks the AudioSource on the same
 * GameObject.
 */
using UnityEngine;

public class PlayAudioSource : MonoBehaviour {

	public AudioSource targetAudio;

    public void Reset()
    {
        targetAudio = gameObject.GetComponent<AudioSource>();
    }

	[ContextMenu("Play")]
	public void Play()
	{
		targetAudio.Play ();
	}

	[ContextMenu("Stop")]
	public void Stop()
	{
		targetAudio.Stop ();
	}
}
