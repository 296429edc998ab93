/*
 * Shows a quit prompt with a more-games option when the Escape or back key is released, and hides
 * it on the next press. The prompt is shown only if it is already open, both by this script's
 * inshow flag and by the dialog's own inShowing flag. Show fetches a shared dialog the first time,
 * and Start hides an assigned dialog and parks this object at targetLocalPosition.
 */
using UnityEngine;
using VascoGames;
using VascoGames.MoreGames;
using VascoGames.Common;

using UnityEngine.UI;


public class BackPressedControl : MonoBehaviour
{
	
	public Dialog backPressedControlDialog;
	public bool inshow;

	public Vector3 targetLocalPosition = Vector3.up * -2000;
	void Start ()
	{
		if (backPressedControlDialog != null)
		{
			backPressedControlDialog.gameObject.SetActive(false);
		}

		transform.localPosition = targetLocalPosition;
	}
	
	void Update () {
		
		if (Input.GetKeyUp(KeyCode.Escape)) {
			// Both flags are checked because the dialog can close without going through Hide; if
			// either is false, the key shows the prompt again.
			if (inshow && GetBackPressDialog() != null ) 
			{
				if (GetBackPressDialog().inShowing)
				{
					Hide();
					return;
				}
			}
			Show();
		}
	}
	public Dialog GetBackPressDialog()
	{
		if (backPressedControlDialog != null)
		{
			return backPressedControlDialog;
		}
		return  Dialog.GetDialogWithoutCreate();
	}
	public void Toggle()
	{
		if (inshow)
		{
			Hide();
		}
		else
		{
			Show();
		}
	}
	public void Show () 
	{
		inshow = true;

		if (backPressedControlDialog ==  null)
		{
			backPressedControlDialog  = Dialog.GetDialog();

		}
		// Quit and MoreGames are passed in as button callbacks; both ignore the Button they
		// receive.
		backPressedControlDialog.CurrentDialogShowDialog("Try some of our other games?",Quit,null,null,null,true,null,MoreGames);
	}
	
	public void Hide()
	{
		inshow = false;
		GetBackPressDialog().CloseDialog(null);
	}
	
	public void Quit(Button evt)
	{
		ExtensionMethod.Quit();
	}
	
	public void MoreGames(Button evt)
	{
		
		Singleton<MoreGamesManager>.GetInstance().Show();
	}

}
