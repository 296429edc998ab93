/*
 * Runs the win screen for a finished level. Show starts an ad and the shop panels, and hides the
 * stars. It then schedules one star animation per earned star at growing delays, fills the reward
 * texts, credits the coins and saves the level grade. It also unlocks the next level and later
 * hands control to the rating handler, which calls showWinButtons. The coin reward is built in
 * FillInfo from three parts: newly earned stars, collected fly items on award levels, and leftover
 * time. The menu buttons in levelButtons are disabled while a "buy a new boat" dialog is pending,
 * and that dialog's callback enables them again.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using System.Collections.Generic;
using WelbeVel.Rateme;


/// <summary>
/// 胜利界面的管理类
/// </summary>
public class WinMenu : MonoBehaviour
{
		/// <summary>
		/// 根物体
		/// </summary>
		public RectTransform root;
		/// <summary>
		/// 通关获得星星动画时播放的声音
		/// </summary>
		public AudioSource[] starEffect;
		/// <summary>
		/// 这次通关获得星星数
		/// </summary>
		public int newGrade = 0;
		/// <summary>
		/// 之前通关获得星星数
		/// </summary>
		public int oldGrade = 0;
		/// <summary>
		/// 星星物体
		/// </summary>
		public RectTransform[] starsRectTransform;
		/// <summary>
		/// 百宝箱数量
		/// </summary>
		public int awardCoinCount = 0;
		/// <summary>
		/// 奖励百宝箱数量
		/// </summary>
		public Text totalCashText;
		/// <summary>
		/// 一共的星星数
		/// </summary>
		public int newStarGradeCount = 0;
		/// <summary>
		/// 新奖励星星数
		/// </summary>
		public Text newStarGradeCountText;
		/// <summary>
		/// 获得一个星星获得百宝箱百宝箱数
		/// </summary>
		public int newStarGradeSingleAwardCount = 0;
		/// <summary>
		/// 获得一个星星获得百宝箱百宝箱数文本
		/// </summary>
		public Text newStarGradeSingleAwardCountText;
		/// <summary>
		/// 获得的星星百宝箱百宝箱数
		/// </summary>
		public Text newStarGradeTotalAwardCountText;
		/// <summary>
		/// 飞翔道具数
		/// </summary>
		public int flyItemCount = 0;
		/// <summary>
		/// 飞翔道具数文本
		/// </summary>
		public Text flyItemCountText;
		/// <summary>
		/// 获得单个飞翔道具后获得的百宝箱数
		/// </summary>
		public int flyItemSingleAwardCount = 0;
		/// <summary>
		/// 获得单个飞翔道具后获得的百宝箱数
		/// </summary>
		public Text flyItemSingleAwardCountText;
		/// <summary>
		/// 获得的总飞翔道具后获得的百宝箱数
		/// </summary>
		public Text flyItemTotalAwardCountText;


		/// <summary>
		/// 剩余时间
		/// </summary>
		public float timeLeftCount;
		/// <summary>
		/// 剩余时间文本
		/// </summary>
		public Text timeLeftCountText;

		/// <summary>
		/// 剩余时间单位获得的奖励百宝箱
		/// </summary>
		public int timeLeftSingleAwardCount = 0;
		/// <summary>
		/// 剩余时间单位获得的奖励百宝箱文本
		/// </summary>
		public Text timeLeftSingleAwardCountText;
		/// <summary>
		/// 总剩余时间获得的奖励百宝箱文本
		/// </summary>
		public Text timeLeftTotalAwardCountText;


		/// <summary>
		/// 当前游戏逻辑管理类
		/// </summary>
		public GameRunCtrl grl;

		/// <summary>
		/// 与Dock通信的信息框
		/// </summary>
		public MenuTipInfo tipInfo;
		public Dock dock;
		public SpecialOffer winSpecialOffer;
		public Transform cashAward;
		/// <summary>
		/// 视频广告奖励界面
		/// </summary>
		public GameObject[] infos;

		/// <summary>
		/// 星星动画之间的播放时间
		/// </summary>
		public float starIntervalDelay = 0.4f;
        /// <summary>
		/// 获得新的星星奖励文本
		/// </summary>
		/// 
		public string countTextHead = "x";
        /// <summary>
        /// 获得每个星星获得的奖励
        /// </summary>
		public string singleRatioTextHead = "x";
        /// <summary>
        /// 剩余奖励文本
        /// </summary>
        public string timeLeftTrail = "s";
        /// <summary>
        /// 菜单UI上的按钮
        /// </summary>
		public List<Button> levelButtons = new List<Button> ();

		/// <summary>
		/// 让我们评价我们的时候显示出来
		/// </summary>
		public float showDialogDelayTime = 2f;


		void Start()
		{
				// Zero scale keeps the panel invisible until its show tweens run.
				root.localScale=new Vector3(0,0,0);
		}

		/// <summary>
		/// 显示胜利界面
		/// </summary>
		public void Show()
		{
				// The priority is set on the SDK singleton before the interstitial is requested.
				ZallalinSDK zallalinSDK = ZallalinSDK.Instance();
				zallalinSDK.change_priority (1);
				zallalinSDK.ShowInterstisialAdmob ("");
				//调用广告显示
				if (winSpecialOffer != null) {

				
						winSpecialOffer.Init ();
				}

				if (dock != null) {
						dock.Show ();
				}	
				UITween.ShowTween ("HouseAdWin");
				//设置最大通关关卡数
				ZallalinSDKManager.GetInstance ().SetCurrentLastLevel (Main.GetSingle ().nowlevel);
				UITween.ShowTween ("WinMenuBg");
				//当前游戏逻辑类
				grl = Main.GetSingle ().gamerunctrl;
				//设置从之前的关卡
				oldGrade = PlayerPrefs.GetInt ("Level" + Main.GetSingle ().nowlevel, -1);
				float delay = 0;
				//设置所有星星的标量为0
				for (int i = 0; i < starsRectTransform.Length; i++) {
					
						starsRectTransform [i].localScale = Vector3.zero;
				}
				// The grade comes from the game logic's crossed-circle count.
				newGrade = grl.GetCircleGrade (grl.GetCirclesCrossCount ()); 
			
				// Disabling the layout group stops it repositioning children, so the y positions
				// copied below stay where they are while the tweens run.
				cashAward.GetComponent<VerticalLayoutGroup> ().enabled = false;

				// Each info panel's show target y is set to its current anchored y, so its tween
				// ends at the height the panel already has.
				for (int j = 0; j < infos.Length; j++) {
						//设置游戏信息界面的EndPosition到 3D的Y值
						if (infos [j] != null)
								infos [j].GetComponent<UITween> ().showTargetPosition.y = infos [j].GetComponent<RectTransform> ().anchoredPosition3D.y;
				}

				//如果新奖星星数大于0，根据之前获得的星星数激活星星动画
				if (newGrade > 0) {
						if (oldGrade < 1) {
								delay += starIntervalDelay;
								DOVirtual.DelayedCall (delay, ShowStar1);
						} else {
								delay += starIntervalDelay;
								DOVirtual.DelayedCall (delay, ShowStar1);
						}
				}

				if (newGrade > 1) {
						if (oldGrade < 2) {
								delay += starIntervalDelay;
								DOVirtual.DelayedCall (delay, ShowStar2);
						} else {
								delay += starIntervalDelay;
								DOVirtual.DelayedCall (delay, ShowStar2);
						}
				}
				if (newGrade > 2) {
						if (oldGrade < 3) {
								delay += starIntervalDelay;
								DOVirtual.DelayedCall (delay, ShowStar3);
						} else {
								delay += starIntervalDelay;
								DOVirtual.DelayedCall (delay, ShowStar3);
						}
				}

				// The -1 "no record" value is lifted to 0 before FillInfo subtracts it. A first
				// clear with 2 stars then counts 2 new stars, not 3.
				if (oldGrade < 0) {
						oldGrade = 0;
				}	

				FillInfo ();
				// FillInfo adds each reward part to awardCoinCount, and the sum is credited here.
				Main.GetSingle ().GainCoin (awardCoinCount);
				//如果记录的之前的星星数小于这次的星星数，保存这次的星星数，记录过关
				if (oldGrade < newGrade) {
						PlayerPrefs.SetInt ("Level" + Main.GetSingle ().nowlevel, newGrade);

				}

		//设置下一关卡的记录
				if (PlayerPrefs.GetInt ("Level" + (Main.GetSingle ().nowlevel + 1), -1) == -1) {
						PlayerPrefs.SetInt ("Level" + (Main.GetSingle ().nowlevel + 1), 0);
				}
				// This flag decides whether the boat tip check runs here or later in ShowOver.
				if (showTipBeforeShowButtons) {
						CheckIfShowEnouthCashToBuyNewBoat ();
				}




				DOVirtual.DelayedCall (delay, () => {  
						//显示信息界面
						UITween.ShowTween ("info");
				});
				// The rating handler gets the level number as a string and showWinButtons as its
				// callback. The 0.8 s extra delay comes after the info panel appears.
				DOVirtual.DelayedCall (delay + 0.8f, () => {  
						RatemeLevelHandler.GetInstance ().CompleteLevel (Main.GetSingle ().nowlevel.ToString (), this.showWinButtons);				
				});



		}

		private void showWinButtons()
		{
				UITween.HideTween ("WinMenu1");
		}

		/// <summary>
		/// 目前存在3个关卡奖励，第一个星星奖励，获得飞翔道具奖励，和剩余时间奖励，通关奖励为这次通关获得星星数*每个星星的百宝箱数
		/// </summary>
		void FillInfo ()
		{

				//（每关获得的星星数 显示星星数*星星单位奖励显示 = 获得的百宝箱数）			
				newStarGradeCount = Mathf.Clamp (((newGrade - oldGrade)),0,3);
				//奖励显示的文本：单位数
				newStarGradeCountText.text = (countTextHead) + newStarGradeCount.ToString ();
				//个星星首次获得单位百宝箱数
				newStarGradeSingleAwardCount = LevelTimeManager.GetInstance ().GetGameWinGoldCoin (Main.GetSingle ().nowlevel);
				newStarGradeSingleAwardCountText.text = (singleRatioTextHead) + newStarGradeSingleAwardCount.ToString ();
				//获得最终的百宝箱数量								
				int tempAward = newStarGradeCount * newStarGradeSingleAwardCount;
				awardCoinCount += tempAward;
				newStarGradeTotalAwardCountText.text = tempAward.ToString ();

				// The fly item total is read from grl.eatMoneyTotal directly, not computed as
				// count times the single award.
				if (Main.GetSingle ().nowlevelIsAwardLevel) {//可以获得飞翔的关卡
					//（每关获得飞行道具数 * 飞行道具的单位数量 = 获得百宝箱数量）
						flyItemCount = grl.trigerStarNums;
						flyItemCountText.text = (countTextHead) + flyItemCount.ToString ();				
						flyItemSingleAwardCount = LevelTimeManager.GetInstance ().eatCashAward;
						flyItemSingleAwardCountText.text = (singleRatioTextHead) + flyItemSingleAwardCount.ToString ();
						tempAward = grl.eatMoneyTotal;
						awardCoinCount += tempAward;
						flyItemTotalAwardCountText.text = grl.eatMoneyTotal.ToString ();
				}
				//剩余时间
				timeLeftCount = (int)(grl.gameTime * 10) / 10f;
				timeLeftCountText.text = (countTextHead) + timeLeftCount.ToString ("f1") + (timeLeftTrail);
				//每2.5S获得的百宝箱数
				timeLeftSingleAwardCount = (int)(LevelTimeManager.GetInstance ().GetGameLeftTimeRatioArray (Main.GetSingle ().nowlevel));
				timeLeftSingleAwardCountText.text = (singleRatioTextHead) + timeLeftSingleAwardCount.ToString ();
				//总共获得的百宝箱数
				tempAward = (int)(timeLeftCount * timeLeftSingleAwardCount);
				awardCoinCount += tempAward;
				timeLeftTotalAwardCountText.text = tempAward.ToString ();
		
				totalCashText.text = awardCoinCount.ToString ();
						
		}
		/// <summary>
		/// 这个函数和Dock通信设置feature see Dock.cs
		/// </summary>
		void ShowOver ()
		{
				UITween.ShowTween ("admenu");
				if (!showTipBeforeShowButtons) {
						CheckIfShowEnouthCashToBuyNewBoat ();
				}
		}

		public bool showTipBeforeShowButtons = true;

		public void CheckIfShowEnouthCashToBuyNewBoat ()
		{
				// A result of -1 means no boat is affordable with the current coins.
				int newBoatIndex = BoatUnlockPrices.GetInstance ().HasEnouthCashToBuyNewBoat (Main.GetSingle ().coin);
				if (newBoatIndex != -1) {
						// Buttons are disabled only on the Dialog path, because that dialog
						// re-enables them through its EnableMenuButton callback. The tipInfo path
						// never disables them.
						if (tipInfo == null)
								DisableMenuButton ();
						DOVirtual.DelayedCall (showDialogDelayTime, () => ShowEnoughCashToBuyNewBoat (newBoatIndex));
	
				}
		}

		/// <summary>
		/// The message goes to a modal Dialog when no tipInfo is assigned, and to the tip box
		/// otherwise.
		/// </summary>
		public void ShowEnoughCashToBuyNewBoat (int boatIndex)
		{
				string message = "You have enough cash to buy " + BoatUnlockPrices.GetInstance ().GetBoatName (boatIndex) + " now.";
				if (tipInfo == null) {
						Dialog.ShowDialog (message,enableMenuButton: EnableMenuButton);
				} else {
						tipInfo.ShowTip (message);
				}
				
		}

		/// <summary>
		/// This is an editor context-menu action. It refills levelButtons with every Button under
		/// this object, including buttons on inactive children.
		/// </summary>
		[ContextMenu("GetButtonList")]
		public void GetButtonList()
		{
				levelButtons.Clear ();
				levelButtons.AddRange (this.gameObject.GetComponentsInChildren<Button> ());
		}

		[ContextMenu("DiableMenuButton")]
		public void DisableMenuButton()
		{
				ToggleMenuButton (false);
		}

		[ContextMenu("EnableMenuButton")]
		public void EnableMenuButton()
		{
				EnableMenuButton (null);
		}


		/// <summary>
		/// The Button parameter is ignored. This overload exists so the method fits the Dialog
		/// callback signature.
		/// </summary>
		public void EnableMenuButton (Button evt)
		{
				ToggleMenuButton (true);
		}

		/// <summary>
		/// This toggles the Button component's enabled state, not its interactable flag.
		/// </summary>
		public void ToggleMenuButton (bool flag)
		{
				for (int i = 0; i < levelButtons.Count; i++) {
						levelButtons [i].enabled = flag;
				}
		}


		void ShowStar1 ()
		{
				PlayStarEffect (0, 1);
				UITween.ShowTween ("Star1");
		}
		
		void ShowStar2 ()
		{
				PlayStarEffect (1, 1.2f);
				UITween.ShowTween ("Star2");
		}
		
		void ShowStar3 ()
		{
				PlayStarEffect (2, 1.4f);
				UITween.ShowTween ("Star3");
		}



		/// <summary>
		/// 星星动画声音
		/// </summary>
		/// <param name="index">Index.</param>
		/// <param name="pitch">Pitch.</param>
		public void PlayStarEffect (int index, float pitch = 1f)
		{
				// With sound off, nothing plays at all.
				if (!Main.GetSingle ().isSoundOn) {
						return;				
				}
		
				// With an empty starEffect array the clamp range is 0..-1, which yields -1, and
				// the method returns.
				index = Mathf.Clamp (index, 0, starEffect.Length-1);
				if (index == -1) {
						return;					
				}
		
				// A clip that is still playing is stopped so the new pitch restarts it from the
				// beginning. The three stars use pitches 1, 1.2 and 1.4.
				if (starEffect [index].isPlaying) {
						starEffect [index].Stop ();				
				}
				starEffect [index].pitch = pitch;
				starEffect [index].Play ();
		}
		

		/// <summary>
		/// 游戏结束后隐藏WinMenu
		/// </summary>
		public void Hide()
		{
				// This only restores the shared time scale to 1.
				TimeManager.scale = 1;
		}
}
