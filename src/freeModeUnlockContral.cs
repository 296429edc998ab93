/*
 * Keeps hasUnlock in step with the stored "FreeMode" flag when the object starts. The button
 * handlers open the unlock panel through LockFreePanel.startPanel and a tween, and close it again.
 */
using UnityEngine;

using UnityEngine.UI;
public class freeModeUnlockContral : MonoBehaviour
{
		public bool hasUnlock = false;
		public GameObject lockImages;
		public LockFreePanel panel;
		void Start ()
		{
				
				// Only a stored value of exactly 1 counts as unlocked. The default 0, or any other
				// value, leaves the mode locked.
				if (GetIsFreeModeUnlock () == 1) {
						SetUnlockstate ();
				} else {
						SetNormalState ();
				}
		
		}

		void Update ()
		{
		
		}

		public static int GetIsFreeModeUnlock ()
		{	//默认是没解锁的
				return PlayerPrefs.GetInt ("FreeMode", 0);
		
		}

		[ContextMenu("SetNormalState")]
		public void SetNormalState ()
		{
				hasUnlock = false;
		}

		[ContextMenu("SetUnlockstate")]
		public void SetUnlockstate ()
		{
				hasUnlock = true;
		}

		public void clickLockButtoon()
		{

				panel.startPanel ();
				UITween.ShowTween("unlockPanel");
		}

		public void closeLockPanel()
		{
				UITween.HideTween("unlockPanel");
		}

}
