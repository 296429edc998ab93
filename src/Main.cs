/*
 * Holds game-wide state on one persistent object, backed by PlayerPrefs: current level, boat
 * choice, coins, star total and sound settings. GetSingle creates it from the "Main" resource on
 * first use. Awake then loads the saved settings, coins and boat, and reads the level number from
 * a scene named with the Level prefix. Each coin change refreshes the coin display and is saved at
 * once.
 */
using UnityEngine;

public class AudioKeyName
{
	public const string gainCoin = "GainCoin";
	public const string payCoins = "PayCoins";
	public const string loseData = "LoseData";
	public const string customBoatColor = "GainCoin";
	public const string waterSpray = "waterSpray";
}

public class Main : MonoBehaviour {

	/// <summary>
	/// Assigned only by GetSingle. An instance placed directly in a scene does not set it.
	/// </summary>
	public static Main main ;
	public int nowStarCount = 0;
	public int nowBoatIndex = 0;
	public int nowlevel = 1;
	public int totalLevel = 20;
	public int coin;

	public int maxCoin = 999999999;
	public int freemodeLevelIndex = 100;
	public GameRunCtrl gamerunctrl;
	public bool isMusicOn = true;
	public bool isSoundOn = true;
	public bool nowlevelIsAwardLevel = false;
	void Awake()
	{
		this.LoadSetting ();
		this.LoadCoinData ();
		this.LoadBoatData ();
		int loadedlevel = PlayerPrefs.GetInt ("nowlevel",1);

		// For example, scene "Level7" sets nowlevel to 7. A suffix that does not parse leaves
		// nowlevel unchanged.
		if (Application.loadedLevelName.Contains ("Level") && Application.loadedLevelName != SceneNameKey.levelselect) 
		{
			int level = nowlevel;
			if (int.TryParse (Application.loadedLevelName.Substring (SceneNameKey.LevelHead.Length), out level))
			{
				nowlevel = level;
			}
		}
	}

	[ContextMenu("LoadBoatData")]
	public void LoadBoatData()
	{
		nowBoatIndex = PlayerPrefs.GetInt ("BoatIndex",this.nowBoatIndex);
	}

	[ContextMenu("SaveBoatData")]
	public void SaveBoatData()
	{
		PlayerPrefs.SetInt ("BoatIndex",nowBoatIndex);
	}

	public void LoadCoinData()
	{
		// With no saved coins, the balance starts from LevelTimeManager's defaultCoinCount.
		coin = PlayerPrefs.GetInt ("Coin", LevelTimeManager.GetInstance ().defaultCoinCount);
	}

	
	public void GainCoin(int additionCoin, bool playCoinSound = true)
	{
		Debug.Log ("GainCoin " + additionCoin);
		coin += additionCoin;
		GameCoins.FreshCoinCount ();

		if (playCoinSound) {
			PlaySound (AudioKeyName.gainCoin);
		}

		SaveCoinData ();
	}
	
	public bool EnoughtCoin(int targetCoinCount)
	{
		if (coin >= targetCoinCount) {
			return true;
		}	
		return false;
	}
	/// <summary>
	/// Deducts only when the balance covers the cost. On false nothing changes, no sound plays and
	/// nothing is saved.
	/// </summary>
	public bool PayCoins(int targetCoinCount, bool playsound = true)
	{
		if (coin >= targetCoinCount) {
			coin -=  targetCoinCount;
			GameCoins.FreshCoinCount ();
			

			
			SaveCoinData();
			if (playsound) {
				PlaySound (AudioKeyName.payCoins);
			}
			return true;
		}
		return false;
	} 
	
	public void SaveCoinData()
	{
		PlayerPrefs.SetInt ("Coin", coin);
	}

	public void SaveSetting()
	{
		// Stored as "True" or "False" from bool.ToString, which bool.Parse in LoadSetting reads
		// back without regard to case.
		PlayerPrefs.SetString ("isMusicOn", isMusicOn.ToString ());
		PlayerPrefs.SetString ("isSoundOn", isSoundOn.ToString ());

		// forceStop is true exactly when music is off, so the change takes effect at once.
		BgMusicControl.GetInstance ().PlayBgMusic (soundVolume: 1,forceStop: (this.isMusicOn == false));
	}
	public void LoadSetting()
	{
		isMusicOn = bool.Parse (PlayerPrefs.GetString ("isMusicOn", "true"));
		isSoundOn = bool.Parse (PlayerPrefs.GetString ("isSoundOn", "true"));
	}

	public static Main GetSingle()
	{
		if (main == null) {
			// Awake runs during Instantiate, so the saved data is already loaded when GetComponent
			// returns.
			GameObject mainObject=(GameObject)Instantiate(Resources.Load("Main"));	
			main = mainObject.GetComponent<Main>();
			 // Passing the component keeps its whole GameObject across scene loads.
			 DontDestroyOnLoad(main);
			return main;
		}
		else
		{
			return main;
		}
	}
	
	
	public void PlaySound(string id)
	{
		// With sound off the clip still plays, but at volume 0.
		AudioController.Play (id, isSoundOn ? 1 : 0);
	}

	
	[ContextMenu("ReLoadCurrentLevel")]
	public void ReLoadCurrentLevel()
	{
		SaveBoatData ();
		Application.LoadLevel (Application.loadedLevel);
	}
}
