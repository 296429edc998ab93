/*
 * Shows a message in a tip panel by setting its text and playing the panel's show tween.
 */
using UnityEngine;
using UnityEngine.UI;
public class MenuTipInfo : MonoBehaviour {
	
	public Text infoTextMesh;
	public UITween infoTween;
	// Use this for initialization
	void Start () {
		
	}

	public void ShowTip(string text)
	{
		infoTextMesh.text = text;
		infoTween.Show ();
	}
}
