/*
 * Handles both the pause menu and the game-over menu, selected by isGameOverMenu. Show freezes
 * play by setting TimeManager.scale to 0, activates the object and runs the show tweens. Hide
 * restores the scale to 1, runs the hide tweens, and after hideTweenTime deactivates the object
 * unless Show ran in the meantime. The game-over variant also requests an interstitial ad and may
 * warn that a new boat is needed, disabling levelButtons until the dialog closes.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.Events;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// 暂停菜单的回调，动画表现
/// </summary>
public class pausemenu : MonoBehaviour
{
		/// <summary>
		/// 菜单界面的动画名称
		/// </summary>
		public string tweenName;
		/// <summary>
		/// 内购代表
		/// </summary>
		public Dock dock;
		/// <summary>
		/// 房子界面名
		/// </summary>
		public string houseTweenName;
		/// <summary>
		/// 根物体
		/// </summary>
		public RectTransform root;
		
		/// <summary>
		/// 特殊供应类
		/// </summary>
		public SpecialOffer pasuseSpecialOffer;
		/// <summary>
		/// 就是目前是否在显示状态
		/// </summary>
		public bool  menuStateInShowState=false;
		/// <summary>
		/// 判断是分数板还是死亡界面
		/// </summary>
		public bool isGameOverMenu;
		/// <summary>
		/// 异常界面管理类
		/// </summary>
		public MenuTipInfo tipInfo;
		/// <summary>
		/// 视频广告按钮控制域
		/// </summary>
		public GameObject skipbutton;

		/// <summary>
		/// 隐藏菜单的动画时间
		/// </summary>
		public float hideTweenTime = 1f;
		public List<Button> levelButtons = new List<Button> ();
		
		public float showDialogDelayTime = 2f;
		
		void Start ()
		{
		
				root.localScale=Vector3.zero;
				// The skip button stays visible only if the game logic allows it.
				if(!GameRunCtrl.GetSingle().IsShowSkipButon())
				{
						skipbutton.SetActive(false);
				}
				
		}

		/// <summary>
		/// 显示暂停菜单
		/// </summary>
		public void Show ()
		{
				//显示分数板
				if(isGameOverMenu)
				{
						ZallalinSDK zallalinSDK = ZallalinSDK.Instance();
						zallalinSDK.change_priority(1);	
						zallalinSDK.ShowInterstisialAdmob("");

				}
				menuStateInShowState=true;
				//打开菜单
				this.gameObject.SetActive (true); 

				TimeManager.scale = 0;
				UITween.ShowTween (tweenName);
				// An empty houseTweenName skips the house panel tween.
				if (houseTweenName.Length > 0) {
						UITween.ShowTween (houseTweenName);
		  
				}
				if (pasuseSpecialOffer != null) {
				
						pasuseSpecialOffer.Init ();
				}
				// The dock's inShow check avoids showing it a second time.
				if (dock != null && !dock.inShow) {
						dock.Show ();
				}
				if (isGameOverMenu) {
						CheckIfShowEnouthCashToBuyNewBoat ();
				}
		}

		/// <summary>
		/// 游戏暂停菜单的隐藏表现。
		/// </summary>
		public void Hide ()
		{
				menuStateInShowState = false;
				TimeManager.scale = 1;
				UITween.HideTween (tweenName);
				if (houseTweenName.Length > 0) {
						UITween.HideTween (houseTweenName);
		  
				}
				// The deactivation waits for the hide tween to finish.
				DOVirtual.DelayedCall (hideTweenTime, this.EndHideMenu);

		}
		public void EndHideMenu()
		{
				// If Show runs during the hide delay, the flag is true again and the menu stays
				// active.
				if(!menuStateInShowState){
						this.gameObject.SetActive (false); 
				}
		}

		/// <summary>
		/// 判断游戏余额是否足够购买新的船
		/// </summary>
		public void CheckIfShowEnouthCashToBuyNewBoat ()
		{
				// A boat tip is only scheduled when RecordDeath returns true.
				if (BoatUnlockPrices.GetInstance ().RecordDeath ()) {
					// Buttons are disabled only on the Dialog path, because the dialog's
					// EnableMenuButton callback turns them back on.
					if (tipInfo == null)
						DisableMenuButton ();
					DOVirtual.DelayedCall (showDialogDelayTime, ShowBuyNewBoat);
						
				}
			
		}
		
		public void ShowBuyNewBoat ()
		{
				if (tipInfo == null) {
						Dialog.ShowDialog ("You'd better buy a new jet ski to try again.", enableMenuButton: EnableMenuButton);
				} else {
						tipInfo.ShowTip ("You'd better buy a new jet ski to try again.");
				}
				
		}

		/// <summary>
		/// 获得菜单的所有按钮
		/// </summary>
		[ContextMenu("GetButtonList")]
		public void GetButtonList()
		{
				levelButtons.Clear ();
				levelButtons.AddRange (this.gameObject.GetComponentsInChildren<Button> ());
		}

		/// <summary>
		/// 禁用菜单的所有按钮
		/// </summary>
		[ContextMenu("DiableMenuButton")]
		public void DisableMenuButton()
		{
				ToggleMenuButton (false);
		}

		/// <summary>
		/// 开启菜单的所有按钮
		/// </summary>
		[ContextMenu("EnableMenuButton")]
		public void EnableMenuButton()
		{
				EnableMenuButton (null);
		}

		/// <summary>
		/// 开启菜单的所有按钮回调类
		/// </summary>
		/// <param name="evt">Evt.</param>
		public void EnableMenuButton (Button evt)
		{
				ToggleMenuButton (true);
		}

		/// <summary>
		/// 设置菜单的按钮状态
		/// </summary>
		/// <param name="flag">If set to <c>true</c> flag.</param>
		public void ToggleMenuButton (bool flag)
		{
				// This toggles each Button component's enabled state. levelButtons must be filled
				// beforehand, for example through the GetButtonList context menu.
				for (int i = 0; i < levelButtons.Count; i++) {
						levelButtons [i].enabled = flag;
				}
		}
}
