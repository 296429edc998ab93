/*
 * Runs the level-select screen. It gathers the child LevelItems, highlights the level stored in
 * Main, and totals earned stars into Main.nowStarCount. OnLevel moves the highlight on the first
 * tap of a different unlocked level and loads the level on a second tap. goLevel picks the level
 * load or free mode from the mode control's string.
 */
using UnityEngine;

public class LevelSelectCtrl : MonoBehaviour {

	public LevelItem[] leveItems;
	public int curLevel ;
	public int preLevel ;
	public modeSelectContral modeselect;
	// Use this for initialization
	void Start () {
		this.leveItems = this.GetComponentsInChildren<LevelItem>();
		curLevel  = Main.GetSingle().nowlevel ;
		// 0 or less, or the free mode index, falls back to level 1.
		if(curLevel <= 0 ||curLevel == Main.GetSingle().freemodeLevelIndex)
		{
			curLevel =1;
		}
		// LevelItem numbers its level from its zero-based position plus one, so level n is item n - 1.
		leveItems[curLevel - 1].levelbg.gameObject.SetActive(true);
		preLevel = curLevel;
		getstarCount();
	}

	public void GoBack()
	{Loading.LoadScene(SceneNameKey.cover, LoadingType.Normal);
	}

	public void BackGarage()
	{
		Loading.LoadScene(SceneNameKey.garageScene, LoadingType.Normal);

	}

	public void OnLevel(LevelItem evt)
	{
		if(evt.lockFlag == false)
		{
			Main.GetSingle().nowlevel = evt.level;
			this.curLevel = Main.GetSingle().nowlevel;
			// A repeat tap on the highlighted level starts it. Otherwise only the highlight moves
			// and preLevel follows.
			if(curLevel ==preLevel)
			{
				Loading.LoadLevel();

			}
			else
			{
				this.leveItems[preLevel - 1].levelbg.gameObject.SetActive(false);
				this.leveItems[curLevel - 1].levelbg.gameObject.SetActive(true);
				preLevel = curLevel;

			}
		}
	}
	
public void goLevel()
	{
		if(modeselect.isSelectMode=="professional")
		{
			Loading.LoadLevel();
		}
		else
		{
			Loading.LoadFreeMode();
		}

	}

	/// <summary>
	/// Resets the total, then adds positive grades in child order. It stops at the first locked
	/// item, so levels after that item add nothing.
	/// </summary>
	public void getstarCount()
	{

		Main.GetSingle ().nowStarCount = 0;
		for (int i = 0; i< this.leveItems.Length; i++) {
			if(this.leveItems[i].lockFlag == true)
			{

				return;
			}
			else
			{
				if(this.leveItems[i].grade >0)
				{

					Main.GetSingle().nowStarCount +=this.leveItems[i].grade;
					print(Main.GetSingle ().nowStarCount+"??????????????");
				}
			}
		}
	}
}
