/*
 * Switches between the normal-mode and free-mode panels from two toggles and records the chosen
 * mode name in isSelectMode. Choosing a locked free mode shows the unlock panel instead.
 */
using UnityEngine;
using UnityEngine.UI;

public class modeSelectContral : MonoBehaviour {
		public Toggle normalModeBtn;
		public Toggle freeModeBtn;
		public GameObject normalPanel;
		public GameObject freePanel;
		public string isSelectMode = "professional";//缺省是专业酷跑
		void Start () {
	
		}
	
		void Update () {
	
		}

		public void changeModePanel()
		{
				if(normalModeBtn.isOn){
						normalPanel.SetActive (true);
						UITween.HideTween ("unlockPanel");
						isSelectMode = "professional";
				}else{
						normalPanel.SetActive (false);
				}
				if (freeModeBtn.isOn) {
						// The missing-key default here is 0, so a fresh install opens the unlock
						// panel. In that case isSelectMode keeps its previous value.
						if (PlayerPrefs.GetInt ("FreeMode")==1) {
								
								freePanel.SetActive (true);
								isSelectMode = "freemode";
						} else {
								UITween.ShowTween ("unlockPanel");							
						}
						
				} else {
						freePanel.SetActive (false);
				}
		}
}
