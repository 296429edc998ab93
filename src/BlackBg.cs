/*
 * Shows or hides a backdrop by scaling it between zero and one. It starts hidden.
 */
using UnityEngine;

public class BlackBg : MonoBehaviour 
{

	// Use this for initialization
	void Start () 
	{
		transform.localScale = new Vector3 (0,0,0);
	}

	public void Show()
	{
		transform.localScale = new Vector3 (1,1,1);
	}
	public void Hide()
	{
		transform.localScale = new Vector3 (0,0,0);
	}
	
	
}
