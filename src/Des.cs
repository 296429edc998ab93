/*
 * Plays a sound once if sound is on, then destroys itself after 1.8 seconds.
 */
using UnityEngine;

public class Des : MonoBehaviour {
	public AudioSource effect;
	// Use this for initialization
	void Start () { 
		if (Main.GetSingle ().isSoundOn) {
			effect.Play ();
		}
		Destroy (this.gameObject, 1.8f);
	}
	public void Dispose()
	{		
		Destroy (this.gameObject);
	}
}
