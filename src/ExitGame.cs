/*
 * Backs an exit prompt: Yes quits the application, No closes the prompt, and ShowMoreGame opens
 * the more-games panel and then closes the prompt.
 */
using UnityEngine;
using VascoGames.MoreGames;
using VascoGames.Common;

public class ExitGame : MonoBehaviour
{
	
	
	// Use this for initialization
	void Start ()
	{
		
	}
	
	public void Yes ()
	{
		Application.Quit ();
		Debug.Log ("Application.Quit ();");
	}
	
	public void No ()
	{
		Destroy (this.gameObject);
	}
	
	public void ShowMoreGame()
	{
		
		
		
		Singleton<MoreGamesManager>.GetInstance().Show();
		Destroy (this.gameObject);
	}
}
