/*
 * Drives one level button on the level-select screen. On Start it derives its level number from
 * its GameObject name, shows that number, and loads a road background for that level. It then
 * reads the saved grade from PlayerPrefs to pick lit or dark stars and to decide whether the level
 * is locked. SetGrade calls SetUnlock and may then call SetLock, so the lock state is reset and
 * recomputed on each call. LevelSelectCtrl reads lockFlag, grade and levelbg from these items.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class LevelItem : MonoBehaviour {

	public Button button;
	public int level = -1;
	public bool lockFlag = false;
	public string levelNumFormatHead;
	public List<Sprite> numberSpritArray;
	public Image[] levelNumImage;
	public Image lockLevel;
	public Text levelnumText;

	public Sprite lightStartSprite;
	public Sprite darkStarSprite;
	public int grade = -1;
	public RectTransform starsParent;
	public Image star1;
	public Image star2;
	public Image star3;
	private Vector3 starOffset;
	public Image levelbg;
	public Image levelroadbg;
	public Image front;
	public Sprite awardLeveSprite;
	// Use this for initialization
	void Start () {



		// Strips levelNumFormatHead from the name and adds one. For example, head "Item" and name
		// "Item4" give level 5. int.Parse throws if what remains is not a number.
		this.level = int.Parse (this.gameObject.name.Replace (this.levelNumFormatHead, string.Empty))+1;
		setLevelNum (this.level);
		setlevelroadbg (level);
		SetGrade (level);

		// Level 3 and every fifth level after it (8, 13, ...) get the award sprite. For every
		// other level this branch only clears Main's award flag.
		if(level==3 ||(level-3)%5 == 0)
		{
			front.GetComponent<Image>().sprite = awardLeveSprite;
		}
		else
		{
			Main.GetSingle().nowlevelIsAwardLevel = false;
		}

		// set the initial state use the debug params
		if (LevelTimeManager.GetInstance ().debugVersion) 
		{
			// Runs after SetGrade, so debug builds unlock every item whatever SetGrade decided.
			SetUnlock ();
		}


		this.starOffset = (this.star3.rectTransform.localPosition - this.star1.rectTransform.localPosition) / 2;
	}


	public void setLevelNum(int levelnum)
	{
		levelnumText.text = levelnum.ToString();

	}
	/// <summary>
	/// Writes levelnum in base spriteArray.Count, one digit per image, from the last image (least
	/// significant) to the first. For example, with 10 sprites and three images, 42 becomes 0, 4,
	/// 2. Digits beyond the image count are dropped.
	/// </summary>
	public void SetLevelNumber(int levelnum, List<Sprite> spriteArray)
	{
		int remaining = levelnum;

		for (int i = this.levelNumImage.Length - 1; i >= 0; i--) {
			this.levelNumImage[i].sprite = spriteArray[remaining % spriteArray.Count];
			remaining = remaining / spriteArray.Count;
			this.levelNumImage[i].rectTransform.localScale = Vector3.one;
			this.levelNumImage[i].SetNativeSize();
		}
		// Hides the parent of each leading image showing the zero sprite and stops at the first
		// other digit, so 042 shows as 42. A value of 0 hides every digit.
		for (int j = 0; j < this.levelNumImage.Length; j++) {
			if (this.levelNumImage[j].sprite == spriteArray[0])
			{
				this.levelNumImage[j].rectTransform.parent.gameObject.SetActive(false);
			}
			else
			{
				break;
			}
		}
	}

	public void setlevelroadbg(int levelnum)
	{
		// Resources.Load returns null when no sprite exists at that path, which leaves the image
		// without a sprite.
		levelroadbg.sprite = Resources.Load<Sprite> ("levelselectbg/" + levelnum);
		levelroadbg.SetNativeSize ();
		levelroadbg.transform.localScale = new Vector3 (0.625f, 0.625f, 1);
	}
	/// <summary>
	/// Hides the digits by zero scale and shows the lock icon at half scale. SetUnlock reverses
	/// each of these steps.
	/// </summary>
	public void SetLock()
	{
		for (int i = 0; i < this.levelNumImage.Length; i++) 
		{
			this.levelNumImage[i].rectTransform.localScale = Vector3.zero;
		}
		this.star1.enabled = false;
		this.star2.enabled = false;
		this.star3.enabled = false;

		lockLevel.rectTransform.localScale = new Vector3(0.5f, 0.5f, 1);
		lockFlag = true;
	}

	public void SetUnlock()
	{
		this.lockFlag = false;
		for (int i = 0; i < this.levelNumImage.Length; i++) 
		{
			this.levelNumImage [i].rectTransform.localScale = Vector3.one;
		}
		this.star1.enabled = true;
		this.star2.enabled = true;
		this.star3.enabled = true;
		this.lockLevel.rectTransform.localScale = Vector3.zero;
	}

	/// <summary>
	/// The PlayerPrefs key is built from the level field, while targetLevel is only used to check
	/// the previous level.
	/// </summary>
	public void SetGrade(int targetLevel)
	{
		// A missing key reads as 0 in debug builds and -1 otherwise. Only -1 can lead to a lock.
		if (LevelTimeManager.GetInstance ().debugVersion) 
		{
			this.grade = PlayerPrefs.GetInt ("Level" + level.ToString (), 0);
		} 
		else
		{
			this.grade = PlayerPrefs.GetInt ("Level" + level.ToString (), -1);
		}

		this.SetUnlock ();
		switch (this.grade) {
		case -1:
			this.star1.sprite = this.darkStarSprite;
			this.star2.sprite = this.darkStarSprite;
			this.star3.sprite = this.darkStarSprite;
			// A never-saved level stays open only if it is level 1 or the previous level's saved
			// grade is above 0. For example, level 4 with Level3 = 2 stays open, but with Level3 =
			// 0 or unset it locks.
			if (targetLevel == 1 || PlayerPrefs.GetInt ("Level" + (targetLevel - 1).ToString (), -1) > 0) {
				
			} else {
				this.SetLock ();
			}

			break;
		case 0:

			this.star1.sprite = this.darkStarSprite;
			this.star2.sprite = this.darkStarSprite;
			this.star3.sprite = this.darkStarSprite;
			break;
		case 1:
			this.star1.sprite = this.lightStartSprite;
			this.star2.sprite = this.darkStarSprite;
			this.star3.sprite = this.darkStarSprite;
			break;
		case 2:
			this.star1.sprite = this.lightStartSprite;
			this.star2.sprite = this.lightStartSprite;
			this.star3.sprite = this.darkStarSprite;
			break;

		case 3:
			this.star1.sprite = this.lightStartSprite;
			this.star2.sprite = this.lightStartSprite;
			this.star3.sprite = this.lightStartSprite;
			break;
		}

		// Any star that still has no sprite after the switch, as can happen for grades outside -1
		// to 3, has its parent hidden.
		if (this.star1.sprite == null) {
			star1.rectTransform.parent.gameObject.SetActive(false);
		}
		if (this.star2.sprite == null) {
			star2.rectTransform.parent.gameObject.SetActive(false);
		}
		if (this.star3.sprite == null) {
			star3.rectTransform.parent.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Editor menu action that orders the digit sprites by name, because list index is read as
	/// digit value when numbers are drawn.
	/// </summary>
	[ContextMenu("SortNumberSprite")]
	public void SortNumberSprite()
	{
		this.numberSpritArray.Sort ((a,b) => string.Compare(a.name,b.name));
	}

	/// <summary>
	/// Locked items ignore selection. An unlocked item shows its highlight and becomes Main's
	/// current level.
	/// </summary>
	public void isselected()
	{
		if (lockFlag == false) 
		{
			levelbg.gameObject.SetActive (true);
			Main.GetSingle().nowlevel = level;
		}

	}
}
