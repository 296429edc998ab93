/*
 * Main menu handlers that load scenes through Loading.LoadScene. The garage, level select, store
 * and help handlers need two presses. The first press marks their TwoStateButton (indices 0, 1, 2
 * and 3) as chosen, and a press on an already selected button loads the scene. Start and HighScore
 * load at once.
 */
using UnityEngine;

public class GameCover : MonoBehaviour
{

		public TwoStateButton[] buttons;
		public CarSelectItem[] boatItems;
	
		void Start ()
		{
	
		}

		public void OnStart ()
		{		
				Loading.LoadScene ("levelselect", LoadingType.Normal);
		}

		public void OnPlay ()
		{
				Loading.LoadScene ("MainMenu", LoadingType.Normal);
		}

		public void OnGarage ()
		{	
				Debug.Log ("On Garage");
				if (buttons [0].isSelected) {
						// Garage alone loads asynchronously and passes extra arguments to
						// LoadScene.
						Loading.LoadScene ("Garage", LoadingType.Async, null, 0.5f, true);
				} else {
						buttons [0].SetChoosed ();
				}
		}

		public void OnHighScore ()
		{	
				Debug.Log ("On HighScore");
				Loading.LoadScene ("HighScore", LoadingType.Normal);
		}

		public void OnHelp ()
		{
				if (buttons [3].isSelected) {
						Loading.LoadScene ("howtoplay", LoadingType.Normal);
				} else {
						buttons [3].SetChoosed ();
				}
		}


		public void OnStore ()
		{
				if (buttons [2].isSelected) {
						Loading.LoadScene ("Store", LoadingType.Normal);
				} else {
						buttons [2].SetChoosed ();
				}	
		}

		public void OnLevelSelect ()
		{
				if (buttons [1].isSelected) {
						Loading.LoadScene ("levelselect", LoadingType.Normal);
				} else {
						buttons [1].SetChoosed ();
				}
		}
}
