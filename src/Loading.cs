/*
 * Switches scenes, either directly or through a loading-screen prefab that survives the scene
 * change. LoadScene loads at once for Normal without the ad flag; otherwise it spawns the prefab
 * and copies its arguments into it. Update counts down the delays, starts the Unity load, and then
 * follows async progress, or timed progress when there is no operation. It drives the masker bars,
 * stepped slot spinners and fill image from that percent, and destroys the object shortly after
 * completion. LoadLevel and LoadFreeMode choose the scene from Main's current level.
 */
using UnityEngine;
using System;


/// <summary>
/// Scene names passed to LoadScene. LevelHead plus a level number names a per-level scene.
/// </summary>
public class SceneNameKey
{
	public const string cover = "gamecover";
	public const string mainmenu = "MainMenu";
	public const string levelselect = "levelselect";
	public const string howtoplay = "howtoplay";
	public const string Scene = "Scene";
	public const string garageScene = "Garage";
	public const string highScoreScene = "HighScore";
	public const string ingame = "InGame" ;
	public const string setting = "Setting";
    public const string LevelHead = "Level";
	public const string freeMode = "FreeMode";
	public const string storeScene = "Store";
}
public enum LoadingType
{
	Normal,		// 使用 Application.LoadLevel(name);
	Async,		// 使用 Application.LoadLevelAsync(name);
	Additive,	// 使用 Application.LoadLevelAdditive(name);
	AdditiveAsync,	// 使用 Application.LoadLevelAdditiveAsync(name);
}
public class Loading : MonoBehaviour {
	
	public RectTransform loadingRoot;
	public RectTransform[] maskers;
	public Vector2[] maskerLocalPositionLimit;
	public RectTransform[] fillSlotRotation;
	public float rotationStepUnit = 45;
	public Vector2 fillSlotXLocalPositionRotationRepeat =new Vector2(0,0);
	public float fillSlotXLocalPositionRotationSpeed = 1;
	public Vector3 tempFillSlotLocalRotation;
	public Vector3 targetFillSlotLocalRotation;
	
	public RectTransform[] fillSlotMove;
	public float moveStepUnit = 45;
	public Vector2 fillSlotXLocalPositionMoveRepeatMove =new Vector2(0,0);
	public float fillSlotmoveXLocalPositionMoveSpeed = 1;
	public Vector3 tempFillSlotLocalMove;
	public Vector3 targetFillSlotLocalMove;
	
	public UnityEngine.UI.Text percentText;
	public float normalLoadingTime = 1;
	public float loadingProcessPercent = 0;
	public string loadingTargetScene;
	public LoadingType loadingType = LoadingType.Async;
	public AsyncOperation loadingAsyncOperation = null;
	public bool loadingComplete = false;
	public System.Action completeCallBack = null;
	
	public float loadingDestroyInterval = 0.1f;
	
	public float loadingDelay = 0.5f;
	public bool showInistialAdIntheEndofDelay = true;
	public float loadingDelayAfter = 0.25f;
	public float loadingDelayAfterShowAds = 0.75f;
	private Vector3 tempLocalPosition;
	public UnityEngine.UI.Image tip;
	/// <summary>
	/// Set only by LoadScene, so it stays null until the first loading screen is spawned.
	/// </summary>
	private static Loading _instance = null;
	public static Loading GetInstance()
	{
		return _instance;
	}

	private static void LoadLevelAdditive()
	{
		Application.LoadLevelAdditive("Level"+Main.GetSingle().nowlevel.ToString());
	}
	/// <summary>
	/// The free-mode index has its own Level scene, while every other level shares the InGame
	/// scene.
	/// </summary>
	public static void LoadLevel()
	{
		if (Main.GetSingle ().nowlevel == Main.GetSingle ().freemodeLevelIndex) 
		{
			Loading.LoadFreeModeLevel ();
		}
		else 
		{
			LoadScene (SceneNameKey.ingame, LoadingType.Async, null, 0.5f, true);
		}
	}

	/// <summary>
	/// For example, with nowlevel 100 this loads the scene "Level100".
	/// </summary>
	public static void LoadFreeModeLevel()
	{
	LoadScene (SceneNameKey.LevelHead + Main.GetSingle ().nowlevel.ToString (), LoadingType.Async, null, 0.5f, true);
	}

	public static void LoadFreeMode()
	{
		// Setting the level first makes later LoadLevel calls route to free mode as well.
		Main.GetSingle ().nowlevel = Main.GetSingle ().freemodeLevelIndex;
		LoadFreeModeLevel ();
	}
	
	public static void LoadScene(string loadingTargetSceneValue, LoadingType loadingTypeValue = LoadingType.Async, System.Action callback = null,float showLoadingDelay = 0, bool showInterstialAd = false)
	{
		TimeManager.scale = 1;

		// Only this combination skips the prefab. For example, Normal with the ad flag set still
		// goes through the loading screen.
		if (loadingTypeValue == LoadingType.Normal && showInterstialAd == false) {
			Application.LoadLevel (loadingTargetSceneValue);
			return;
		}
		
		Loading loadingObject = ((GameObject)GameObject.Instantiate(Resources.Load("Prefab/Loading"))).GetComponent<Loading>();
		_instance = loadingObject;
		loadingObject.completeCallBack = callback;
		loadingObject.showInistialAdIntheEndofDelay = showInterstialAd;
		loadingObject.loadingDelay = showLoadingDelay;
		loadingObject.loadingTargetScene = loadingTargetSceneValue;
		loadingObject.loadingType = loadingTypeValue;
		loadingObject.loadingProcessPercent = 0;
		loadingObject.loadingComplete = false;
		// Keeps the loading screen alive through the scene it triggers, so Update can finish the
		// progress and destroy it later.
		DontDestroyOnLoad (loadingObject.gameObject);
		
		// With a positive delay nothing loads yet, and Update's countdown calls LoadTargetScene
		// when the delay runs out.
		if( loadingObject.loadingDelay <= 0 ){
			loadingObject.Load(loadingTargetSceneValue, loadingTypeValue);
		}
		
	}
	
	/// <summary>
	/// Loads from the fields LoadScene already set rather than from its parameters, and only when
	/// no delay remains.
	/// </summary>
	public void Load(string loadingTargetSceneValue, LoadingType loadingTypeValue = LoadingType.Async)
	{
		if (loadingDelay <= 0) {
			LoadTargetScene ();
		}
	}
	
	
	void LoadTargetScene()
	{
		Debug.Log("LoadTargetScene" + Time.unscaledTime);
		// Without the ad flag, both later timers are zeroed and the load starts now. With the flag
		// set nothing happens here, and Update waits out loadingDelayAfterShowAds (0.75 by
		// default) before loading.
		if (showInistialAdIntheEndofDelay == false) {
			loadingDelayAfter = 0.0f;
			loadingDelayAfterShowAds = 0.0f;
			LoadTargetSceneAfterShowAd ();
		}
	}
	
	
	void LoadTargetSceneAfterShowAd()
	{
		Debug.Log("LoadTargetSceneAfterShowAd" + Time.unscaledTime);
		
		// Only the async types store an operation. For Normal and Additive the operation stays
		// null, and Update advances a timed percent instead.
		if (this.loadingType == LoadingType.Normal) {
			Application.LoadLevel (this.loadingTargetScene);
		} else if (this.loadingType == LoadingType.Async) {
			this.loadingAsyncOperation = Application.LoadLevelAsync (this.loadingTargetScene);
		} else if (this.loadingType == LoadingType.Additive) {
			Application.LoadLevelAdditive (this.loadingTargetScene);
		} else if (this.loadingType == LoadingType.AdditiveAsync) {
			this.loadingAsyncOperation = Application.LoadLevelAdditiveAsync (this.loadingTargetScene);
		}
	}
	// Use this for initialization
	void Start () {
		
	}
	/// <summary>
	/// Through its else-if chain, Update runs one phase per frame in order: loadingDelay, then
	/// loadingDelayAfterShowAds, then loadingDelayAfter. Progress only advances once all three are
	/// zero or below.
	/// </summary>
	void Update () {
		if (this.loadingComplete) {
			// Uses unscaled time, so the object destroys itself after 0.1 seconds by default even
			// when the game is paused.
			this.loadingDestroyInterval -= Time.unscaledDeltaTime;
			if (this.loadingDestroyInterval < 0) {
				Destroy(this.gameObject);
			}
		} else {
			
			if (loadingDelay > 0 ||loadingDelayAfter > 0 || loadingDelayAfterShowAds > 0) {
				if (loadingDelay > 0) {
					// The delays use scaled deltaTime, so they stall while Time.timeScale is 0.
					loadingDelay -= Time.deltaTime;
					if (loadingDelay <=0) {
						LoadTargetScene();
					}
				} else if (loadingDelayAfterShowAds > 0) {
					loadingDelayAfterShowAds -= Time.deltaTime;
					if (loadingDelayAfterShowAds <= 0) {
						LoadTargetSceneAfterShowAd();
					}
				}else if (loadingDelayAfter > 0)
				{
					loadingDelayAfter -= Time.deltaTime;
				}
			} else {
				if (loadingType == LoadingType.Async || loadingType == LoadingType.AdditiveAsync) {
					if(loadingAsyncOperation != null){
						loadingProcessPercent = loadingAsyncOperation.progress;
						// Completion waits for isDone, not for progress to reach 1.
						if(loadingAsyncOperation.isDone){
							LoadingOperationComplete();
						}
					}else{
						// The timed percent rises by deltaTime / normalLoadingTime, so with the
						// default of 1 it fills in about one second.
						loadingProcessPercent += ( 1 / normalLoadingTime ) * Time.deltaTime;
						if(loadingProcessPercent >= 1){
							LoadingOperationComplete();
						}
					}
				}else{
					loadingProcessPercent += ( 1 / normalLoadingTime ) * Time.deltaTime;
					if(loadingProcessPercent >= 1){
						LoadingOperationComplete();
					}
				}
			}
			
			FreshPosition(loadingProcessPercent);
			FreshSlotRotation();
			FreshSlotMove ();
		}

		tip.GetComponent<UnityEngine.UI.Image> ().fillAmount = loadingProcessPercent;
	}
	
	
	/// <summary>
	/// Completes without calling completeCallBack. The negative interval makes the next Update
	/// destroy the object.
	/// </summary>
	public void FinishImmediate()
	{
		Debug.Log("FinishImmediate");
		this.loadingComplete = true;
		this.loadingDestroyInterval = -1;
	}
	
	void LoadingOperationComplete()
	{
		// The percent is pinned to 1 before the guard so the bar shows full, and the guard limits
		// the callback to one run.
		loadingProcessPercent = 1;
		if (this.loadingComplete) {
			return;
		}
		
		this.loadingComplete = true;
		if (this.completeCallBack != null) {
			this.completeCallBack ();
		}
	}
	
	/// <summary>
	/// Treats the maskers as one track laid end to end, with each limit pair spanning x to y. The
	/// percent is mapped onto the summed length, earlier maskers are pushed to their y end, and the
	/// masker where the length runs out takes the remainder. For example, with limits (0,100) and
	/// (0,50) at 0.8, the sum is 150 and the length is 120, so masker 0 goes to 100 and masker 1 to
	/// 20.
	/// </summary>
	void FreshPosition(float percentValue)
	{
		float repeatSumLength = 0;
		float currentVirtualLength = 0;
		for (int i = 0; i < this.maskerLocalPositionLimit.Length; i++) {
			repeatSumLength += this.maskerLocalPositionLimit[i].y - this.maskerLocalPositionLimit[i].x;
		}

		currentVirtualLength = repeatSumLength * percentValue;
		
		for (int i = 0; i < this.maskerLocalPositionLimit.Length; i++) {
			if (currentVirtualLength > this.maskerLocalPositionLimit[i].y - this.maskerLocalPositionLimit[i].x) {
				tempLocalPosition = maskers[i].localPosition;
				tempLocalPosition.x = this.maskerLocalPositionLimit[i].y;
				
				maskers[i].localPosition = tempLocalPosition;
				
				currentVirtualLength -= this.maskerLocalPositionLimit[i].y - this.maskerLocalPositionLimit[i].x;
			} else {
				tempLocalPosition = maskers[i].localPosition;
				tempLocalPosition.x = this.maskerLocalPositionLimit[i].x + currentVirtualLength;
				maskers[i].localPosition = tempLocalPosition;
				break;
			}
		}
		
		if (this.percentText != null) {
			
			// Floors the value, so 0.999 shows 99% and only a full load shows 100%.
			this.percentText.text = Mathf.FloorToInt(percentValue * 100).ToString() + "%";
			
		}
	}
	
	/// <summary>
	/// Accumulates an angle in unscaled time, wraps it at rotationStepUnit * 360, and snaps it down
	/// to whole steps, so the slot turns in jumps. For example, with step 45, an accumulated 100
	/// becomes 90 degrees.
	/// </summary>
	void FreshSlotRotation()
	{
		for (int i = 0; i < this.fillSlotRotation.Length; i++) {
			if (this.fillSlotRotation[i] != null) {
				
				this.tempFillSlotLocalRotation.z += this.fillSlotXLocalPositionRotationSpeed * Time.unscaledDeltaTime;
				this.tempFillSlotLocalRotation.z = Mathf.Repeat( this.tempFillSlotLocalRotation.z, this.rotationStepUnit * 360);
				
				this.targetFillSlotLocalRotation.z = (int)(this.tempFillSlotLocalRotation.z / this.rotationStepUnit) * this.rotationStepUnit;
				this.fillSlotRotation[i].localRotation = Quaternion.Euler( this.targetFillSlotLocalRotation);
			}
		}
	}
	/// <summary>
	/// Uses the same stepping on x, wrapping at 120 and snapping down to multiples of moveStepUnit.
	/// For example, 100 with step 45 gives 90, while y and z keep targetFillSlotLocalMove's values.
	/// </summary>
	void FreshSlotMove()
	{
		
		for (int i = 0; i < this.fillSlotMove.Length; i++) {
			if (this.fillSlotMove[i] != null) {
				
				this.tempFillSlotLocalMove.x += this.fillSlotmoveXLocalPositionMoveSpeed * Time.unscaledDeltaTime;
				this.tempFillSlotLocalMove.x = Mathf.Repeat( this.tempFillSlotLocalMove.x, 120);
				
				targetFillSlotLocalMove.x = Mathf.Repeat(targetFillSlotLocalMove.x, 120);
				targetFillSlotLocalMove.x = (int)(this.tempFillSlotLocalMove.x / this.moveStepUnit) * this.moveStepUnit;


				this.fillSlotMove[i].localPosition = new Vector3(targetFillSlotLocalMove.x, targetFillSlotLocalMove.y, targetFillSlotLocalMove.z);
			}
		}
	}
}
