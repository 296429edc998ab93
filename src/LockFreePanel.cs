/*
 * Shows the costs of unlocking free mode and performs the unlock with either stars or coins. Start
 * schedules startPanel, by method name, half a second later to fill the cost texts. Both unlock
 * paths hide the unlock panel, save FreeMode = 1, switch the mode control to "freemode" and open
 * the free-mode panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class LockFreePanel : MonoBehaviour {

	public Text needMoney;
	public Text needStar;
	public Text talkText;
	public GameObject freeModePanel;

	public int freeModeMoney = 50000;
	public int freeModeStar = 15;
	public modeSelectContral modectrl;
	void Start () 
	{
		Invoke("startPanel", 0.5f);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void startPanel()
	{
		needMoney.text = freeModeMoney.ToString ();

		// Caps the shown count at freeModeStar, the stars the unlock needs.
		if (Main.GetSingle ().nowStarCount >= freeModeStar) {
			needStar.text = freeModeStar.ToString () + "/" + freeModeStar;
		} else {
			needStar.text = Main.GetSingle ().nowStarCount.ToString () + "/" + freeModeStar;
		}
	}

	public void unlockStarFreeMode()
	{
		// The star path spends nothing; it only compares the star total with freeModeStar.
		if (Main.GetSingle ().nowStarCount >= freeModeStar) {
			UITween.HideTween("unlockPanel");
			PlayerPrefs.SetInt("FreeMode",1);
			modectrl.isSelectMode = "freemode";
			freeModePanel.SetActive(true);
			freeModePanel.GetComponent<HighScore>().LoadNewReocrdCount();
		}
	}

	public void GoShop()
	{Loading.LoadScene(SceneNameKey.storeScene, LoadingType.Normal);}

	public void unlockMoneyFreeMode()
	{
		// When coins are short, an info window offers the store with GoShop as the callback name.
		// Otherwise PayCoins deducts and saves the cost, which the check above guarantees is
		// affordable.
		if (Main.GetSingle ().coin < freeModeMoney) {
			InfoWindowsCtrl.AddInfo (gameObject, "Not enough cash!\nDo you wanna buy some?", "GoShop");
		} else {

			Main.GetSingle().PayCoins(freeModeMoney);
			UITween.HideTween("unlockPanel");
			PlayerPrefs.SetInt("FreeMode",1);
			modectrl.isSelectMode = "freemode";
			freeModePanel.SetActive(true);
			freeModePanel.GetComponent<HighScore>().LoadNewReocrdCount();
		}

	}
}
