/*
 * Shows one modal message box at a time, built from the "Dialog" resource. AddInfo destroys any
 * box that is already open, fills in the text, target and method names, and picks the buttons. A
 * tip shows only OK; otherwise Yes and No are shown. The buttons reply by sending a method name to
 * the target with SendMessage and then destroy the box.
 */
using UnityEngine;
using UnityEngine.UI;

public class InfoWindowsCtrl : MonoBehaviour {
	private static InfoWindowsCtrl singleton;
	public Text info;
	public Transform body;
	public GameObject messTarget;
	public string messFunction;
	public string noFunction;
	public GameObject ok  ;
	public GameObject yes ;
	public GameObject no  ;
	public void OnYes()
	{
		messTarget.SendMessage (messFunction);
		Destroy (gameObject);
	}
	public void OnNo()
	{
		// The No reply is optional; an empty name closes the box without sending a message.
		if (noFunction != string.Empty) {
			messTarget.SendMessage (noFunction);
		}
		Destroy (gameObject);
	}
	public static void AddInfo(GameObject target,string info,string yesFunction = "",  bool isTip = false,string nofunction = "")
	{
		if (singleton != null) {
			Destroy (singleton.gameObject);
		}
		singleton = ((GameObject)Instantiate (Resources.Load ("Dialog"))).GetComponent<InfoWindowsCtrl>();
		// Needs an object named "FWindow" in the scene; GameObject.Find returns null otherwise,
		// and this line then throws.
		singleton.transform.parent = GameObject.Find ("FWindow").transform;
		singleton.transform.localScale = Vector3.one;
		singleton.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
		singleton.info.text = info;
		singleton.messTarget = target;
		singleton.messFunction = yesFunction;
		singleton.noFunction = nofunction;
		if (isTip) {
			// Unused buttons are hidden by scaling them to zero, not by deactivating them.
			singleton.ok.transform.localScale = new Vector3 (1,1,1);
			singleton.yes.transform.localScale = new Vector3 (0,0,0);
			singleton.no.transform.localScale = new Vector3 (0,0,0);
				
		} else {
			singleton.ok.transform.localScale = new Vector3 (0,0,0);
			singleton.yes.transform.localScale = new Vector3 (1,1,1);
			singleton.no.transform.localScale = new Vector3 (1,1,1);
		}
	}
}
