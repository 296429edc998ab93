/*
 * An unlock dialog that offers buying an item or watching a rewarded video, built from the
 * "WatchAdToUnlockItem" resource under "FWindow". Only one dialog is open at a time. Every frame,
 * Update swaps the watch button's sprite by whether an ad is ready. Watching passes this component
 * to the SDK, and when the video completes, OnUnityVideoAdCompleted sends watchadFunction to the
 * target and closes the dialog. Buying sends buyFunction the same way.
 */
using UnityEngine;
using UnityEngine.UI;

public class WatchAdToUnlockItem : TrimcoComponent {
	private static WatchAdToUnlockItem singleton;
	public Text info;
	public Transform body;
	public GameObject messTarget;
	public string buyFunction;
	public string watchadFunction;
	public Text itembuyText;
	
	public static string noAdsAvailable = "No Ad Available.\nPlease check your internet connection.";
	
	public Image buttonimage;
	public Sprite noad;
	public Sprite havead;
	

	public void OnBuy()
	{
		messTarget.SendMessage (buyFunction);
		Destroy (gameObject);
	}
	void Update()
	{
		if(TrimcoSDK.Instance().IsRewardUnityVideoAdReady())
		{
			buttonimage.sprite = havead;

			
		}
		else
		{
			buttonimage.sprite = noad;
		}
	}
	public void OnWatchAd()
	{
		// With an empty watchadFunction the watch button does nothing.
		if (watchadFunction != string.Empty) {
					if(TrimcoSDK.Instance().IsRewardUnityVideoAdReady())
					{
						TrimcoSDK.Instance().WatchRewardUnityVideoAd(this);
					}
					else
					{
						// With no ad ready, a tip box with only OK explains why; its target is
						// this dialog and it has no reply method.
						InfoWindowsCtrl.AddInfo(this.gameObject,noAdsAvailable,string.Empty,true);
					}
		}
	}

	public override void OnUnityVideoAdCompleted ()
	{
		

		messTarget.SendMessage (watchadFunction);
		Destroy (gameObject);
	}
	
	public GameObject okButton;
	public GameObject buy  ;
	public GameObject watchAD ;
	public GameObject watchADcopy ;

	public void Close ()
	{
		Destroy (gameObject);
	}
	public static void AddInfo(GameObject target,string info,string itemtext = "",string buyFunction = "",  string watchadFunction = "",bool istip = false)
	{
		// An open dialog is destroyed first, so a second call replaces it instead of stacking.
		if (singleton != null) {
			Destroy (singleton.gameObject);
		}
		singleton = ((GameObject)Instantiate (Resources.Load ("WatchAdToUnlockItem"))).GetComponent<WatchAdToUnlockItem>();
		singleton.transform.parent = GameObject.Find ("FWindow").transform;
		singleton.transform.localScale = Vector3.one;
		singleton.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
		singleton.info.text = info;
		singleton.itembuyText.text = itemtext;
		singleton.messTarget = target;
		singleton.buyFunction = buyFunction;
		singleton.watchadFunction = watchadFunction;
		// In tip mode only OK is shown, and buy and watch are hidden by zero scale. Otherwise the
		// buttons keep the layout stored in the resource.
		if (istip) {
			singleton.okButton.SetActive(true);
			singleton.buy.transform.localScale  = new Vector3(0,0,0);
			singleton.watchAD.transform.localScale  =  new Vector3(0,0,0); 



			
		}
	}
	
}
