/*
 * Runs one play session for both numbered levels and the endless round-based free mode. Awake
 * registers the singleton and chooses the mode. Start loads the level, collects the buoy circles
 * and money pickups, then calls ResetFreeModelData. That call clears the session flags, sets the
 * clock, freezes the boat and starts a get-ready countdown with the controls disabled. Each Update
 * counts the clock down, copies buffered button input into the boat, and after a delay turns a
 * win, loss or expired free round into its menu. Circle and fly-item triggers report back here to
 * update stars, scores and time.
 */
using UnityEngine.Events;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using com.ootii.Messages;
using UnityStandardAssets.CrossPlatformInput;

/// <summary>
/// 用于关卡类型游戏的一些控制
/// </summary>
public class GameRunCtrl : MonoBehaviour
{
    /// <summary>
    /// Seconds to wait after a loss before the lose menu opens; Update spends it, and
    /// ResetFreeModelData restores it from tempLoseKeepTime.
    /// </summary>
    public float losekeepTime = 2;


    /// <summary>
    /// Seconds to wait after a level win, or after a free-mode round runs out, before the menu
    /// opens. tempWinKeepTime keeps the starting value so each round can restore it.
    /// </summary>
    public float winKeepTime = 3;
    public float tempWinKeepTime = 3;
    /// <summary>
    /// Remaining seconds on the clock; ResetFreeModelData overwrites it with the level or round
    /// time, and Update never lets it go below zero.
    /// </summary>
    public float gameTime = 20;

	public DW_BoatController ship;//船控制脚本
    public LevelTimeManager levelTimeManager;
    public PanCtrl steerAngleControl;//方向控制
    public PowerCtrl enginePowerControl;//油门控制
    public Image[] leftImage;//左按键
	public Image[] rightImage;//右按键
	public Image[] forwardImage;//forward按键
	public Image[] backwardImage;//backward按键
	public Color buttonDownColor;//按键被按下的颜色
	public Color buttonUpColor;//按键未被按下的颜色
	public pausemenu pause;//暂停界面
	public pausemenu lose;//lose界面
	public WinMenu winMenu;//win界面
    public FreeModePauseMenu freeModePause;//暂停界面
    public FreeModeWinMenu freeModeWinMenu;//win界面
	public bool ispause;//是否暂停
	public bool iswin;//是否胜利
	public bool isLose;//是否lose
    public bool isLosing;
	public float tempLoseKeepTime;
	public bool isFristCamera=false;
    public bool isWinning;
    public TimeInfo timeInfo;//表示时间
    private GameObject level;//显示关卡
    public float starGrade;//获取的星星等级
    public float starUnitCircleCount;//星星算法,总的Circle除以3，每1/3,得一颗星
    public int triggerCount;//闯关数

    public int oneCoinCount = 150;
    public int twoCoinCount = 150;
    public int threeCoinCount = 150;

    /// <summary>
    /// Set in Awake and never cleared, so GetSingle returns the most recently awakened instance.
    /// </summary>
    private static GameRunCtrl instance;//单例

    public AudioSource gameOverSound;//输了的声音

    public bool showInstitialAdsInLevelStart;
    public bool showInstitialAdsInGameWin;
    public bool showInstitialAdsInGameOver;

    public int flyItemTotalAward;
    public int flyItemTriggerCount;

    //自由模式专用变量
    public Transform cirlceGradeInfos;
    public Transform cirlceScoreInfos;
    public Image[] circleStars; //每一关获得的星星数量
    public Sprite circleStarDarkSprite;//暗色星星
    public Sprite circleStarLightSprite;//亮色星星
    public Text completeCircleCountText;
    public int crossCircleCount;
    public string completeCircleCounthead = "x ";
    public int circleTotalScore;
    public Text circleAwardSingleScoreText;
    public string circleAwardSingleScoreTextHead;
    public string circleTotalScoreTextHead;
    public Text circleTotalScoreText;
    public string circleAwardTweenName = "CircleAwadeScore";
    public GetReady getReady;
    public SpeedInfo speedInfo;
    public CircleEndTrigger endTrigger;
    public Tutorial tutorial;
    /// <summary>
    /// While false, button presses are only buffered, the clock stands still, pausing is refused
    /// and ChangeView does nothing; ShowGetReady sets it false.
    /// </summary>
    public bool controlButtonEnableFlag = true;
    public bool inFreeMode;
    /// <summary>
    /// 视觉暂停期间的方向盘值、油门值
    /// </summary>
    public float tempSteerInput;
    public float tempMotorInput;
    public GameObject flyTip;
	public Image moneyimage;
	public Sprite cashSp;
	public Image flycash;
    public Canvas canva;
    public int trigerStarNums;
    public Text AwardCash;
    public GameObject awardleveltip;
    public int eatMoneyTotal;
    public GameObject map;
    public GameObject[] skipNextLevelButton;
    public GameObject[] controlTutorials;
    public List<CircleControl> buoyCircles = new List<CircleControl>();
    public List<GameObject> moneys=new List<GameObject>();

    public SmoothFollow followCamera;
    public GameObject target;
    public GameObject[] skipButtons;
    /// <summary>
    /// Multiplier applied to the horizontal axis in tilt control before clamping; with 2, a tilt
    /// axis of 0.3 steers at 0.6 and anything from 0.5 up steers fully.
    /// </summary>
    public float gravityControlScale = 2;
	// Use this for initialization
	void Awake ()
	{
		// Also registered on Main so code holding only Main can reach this controller.
		instance = this;
		Main.GetSingle ().gamerunctrl = this;
        
        // Every index at or beyond freemodeLevelIndex counts as free mode; Start and
        // ResetFreeModelData branch on this flag.
        if (Main.GetSingle().nowlevel >= Main.GetSingle().freemodeLevelIndex)
        {
            inFreeMode = true;
        }
        else
        {
            inFreeMode = false;
        }    

        // Enables only the tutorial panel whose index equals the saved control type; with no saved
        // value GetInt gives 0, so the first panel is shown.
        for (int i = 0; i < controlTutorials.Length; i++)
        {
            if (i == PlayerPrefs.GetInt("CtrlType"))
            {
                controlTutorials[i].SetActive(true);
            }
            else
            {
                controlTutorials[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// 获取当前游戏单例
    /// </summary>
    /// <returns></returns>
    public static GameRunCtrl GetSingle()
    {
        return instance;
    }

    void Start()
    {
        if (showInstitialAdsInLevelStart)
        {
            // The interstitial call sits in try/catch, so an exception from the ad SDK only logs
            // and level start goes on.
            try
            {
                Debug.Log("ShowInterstisialAdmob");
				ZallalinSDK.Instance().change_priority(1);
                ZallalinSDK.Instance().ShowInterstisialAdmob(string.Empty);
            }
            catch
            {
                Debug.Log("ShowInterstisialAdmob Error");
            }
        }

        levelTimeManager = LevelTimeManager.GetInstance();
        
        print("Level/Level" + (Main.GetSingle().nowlevel + 1));
        
        // The free-mode level loads no level prefab and hides the map. Every other index loads
        // "Level/Level" + nowlevel, while the printed name above uses nowlevel + 1.
        if (Main.GetSingle().nowlevel != Main.GetSingle().freemodeLevelIndex)
        {
            map.SetActive(true);
            // Marks level indices 3, 8, 13 and so on as award levels, which show the fly tip and
            // count money pickups.
            Main.GetSingle().nowlevelIsAwardLevel = Main.GetSingle().nowlevel == 3 || (Main.GetSingle().nowlevel - 3) % 5 == 0;
            level = (GameObject)Instantiate(Resources.Load("Level/Level" + Main.GetSingle().nowlevel));
        }
        else
        {
            map.SetActive(false);
        }
        if (Main.GetSingle().nowlevelIsAwardLevel)
        {
            flyTip.SetActive(true);
            awardleveltip.SetActive(true);
        }
        else
        {
            flyTip.SetActive(false);
            awardleveltip.SetActive(false);
        }
        
        tutorial = Tutorial.GetInstance();
        endTrigger = CircleEndTrigger.GetSingle();
        // Fetches the coin rewards for the three star tiers of this level.
        oneCoinCount = LevelTimeManager.GetInstance().GetGameWinCopperCoin(Main.GetSingle().nowlevel);
        twoCoinCount = LevelTimeManager.GetInstance().GetGameWinGilverCoin(Main.GetSingle().nowlevel);
        threeCoinCount = LevelTimeManager.GetInstance().GetGameWinGoldCoin(Main.GetSingle().nowlevel);

		UITween.HideTween ("HouseAd");

		enginePowerControl.gameObject.SetActive(false);

        List<CircleControl> circleList = new List<CircleControl>();
        buoyCircles.Clear();
        // Gathers every CircleControl in the scene, including those in the level instantiated just
        // above.
        buoyCircles.AddRange(FindObjectsOfType<CircleControl>());
        if (Main.GetSingle().nowlevelIsAwardLevel)
        {
			moneys.Clear();
			// The money counter label shows trigerStarNums over the number of objects tagged
			// "money" found at start.
			moneys.AddRange(GameObject.FindGameObjectsWithTag("money"));
            AwardCash.text = trigerStarNums+ "/" + moneys.Count;
        }
		ship=DW_BoatController.GetSingle();
        freeModePause.winHighScore.gameObject.SetActive(false);
        freeModeWinMenu.winHighScore.gameObject.SetActive(false);
        if (Main.GetSingle().nowlevel < Main.GetSingle().freemodeLevelIndex)
        {
            // Orders the circles by hierarchy position so the course follows sibling order;
            // CircleOnTriggerEnter relies on this order to reveal the next circle.
            buoyCircles.Sort((CircleControl a, CircleControl b) =>
            {
                return a.transform.GetSiblingIndex() - b.transform.GetSiblingIndex();
            });

            // Only the first circle stays visible; each later one is hidden at once and revealed
            // when the one before it is triggered.
            for (int i = 0; i < buoyCircles.Count; i++)
            {
                if (i != 0)
                {
                    buoyCircles[i].HideCircle(0);
                }            
                buoyCircles[i].ResetCircleValue();
            }
        }
        
        UpDateCirclesGradeState();

        // The keep times are copied before ResetFreeModelData runs, because that method restores
        // them from these copies.
        tempLoseKeepTime = losekeepTime;
        tempWinKeepTime = winKeepTime;
        ResetFreeModelData();
        try
        {
            // Analytics are skipped in debug builds, and any exception from logging is swallowed.
            if (!levelTimeManager.debugVersion)
            {
                GoogleAnalyticsV4.getInstance().LogEvent("Level", Main.GetSingle().nowlevel.ToString(), "--", 0);
            }
        }
        catch (System.Exception)
        {
        }
    }

    /// <summary>
    /// Adds the per-pickup cash award to the running total and redraws the counter.
    /// </summary>
    public void freshMoney()
    {
        eatMoneyTotal += levelTimeManager.eatCashAward;
        AwardCash.text = trigerStarNums + "/" + moneys.Count;
    }
    public SmoothFollow getCamera()
    {
        // Looks up the follow camera on every call instead of reusing the stored field.
        followCamera = FindObjectOfType<SmoothFollow>();
        return followCamera;
    }

    /// <summary>
    /// Puts the session back to its starting state; Start calls it once and OnNextRound calls it
    /// for each new free-mode round.
    /// </summary>
    private void ResetFreeModelData()
    {
        ispause = false;
        iswin = false;
        isLose = false;
        isLosing = false;
        isFristCamera = false;
        isWinning = false;

        losekeepTime = tempLoseKeepTime;
        winKeepTime = tempWinKeepTime;

        flyItemTotalAward = 0;

        // Level mode takes its time limit from the level index and shows the star panel; free mode
        // takes it from the current round and shows the score panel. The panels are swapped by
        // scaling them to one or zero.
        if (!inFreeMode)
        {
            gameTime = levelTimeManager.GetGameTime(Main.GetSingle().nowlevel);
            cirlceGradeInfos.localScale = Vector3.one;
            cirlceScoreInfos.localScale = Vector3.zero;
        }
        else
        {
            gameTime = levelTimeManager.GetRoundTime(levelTimeManager.currentFreeModeRoundIndex);
            cirlceGradeInfos.localScale = Vector3.zero;
            cirlceScoreInfos.localScale = Vector3.one;
        }
        timeInfo.FreshTime(gameTime);
        FreshFreeModeScores();

        //设置默认值
        OnLeftUp();
        OnRightUp();
        OnForwardUp();
        OnBackwardUp();
        OnBrakeUp();

        // The get-ready countdown is skipped only when a Tutorial exists and targets this level.
        if (!Tutorial.GetInstance() || Tutorial.GetInstance().GetTargetTutorilLevelIndex(Main.GetSingle().nowlevel) == -1)
        {
            ShowGetReady(1);
        }

        // The boat stays frozen until Update sees that get-ready has finished.
        ship.GetComponent<Rigidbody>().isKinematic = true;
    }

    /// <summary>
    /// 车头和摄像机之间的切换
    /// </summary>
    public void ChangeView()
    {
        if (!controlButtonEnableFlag)
        {
            return;
        }
        DW_BoatController.GetSingle().NextShipCamera();
    }
    /// <summary>
    /// 固定刷新，主要负责车的状态，游戏控制状态，游戏时间控制，游戏胜利控制，游戏失败控制
    /// </summary>
    void Update ()
	{
        // Tilt steering is written straight into the boat each frame; the buffered button steering
        // below is then skipped, so it cannot overwrite the tilt value.
        if (PlayerPrefs.GetInt("CtrlType") == (int)GameControlType.TiltControl)
        {
            ship.ctrldir = Mathf.Clamp(CrossPlatformInputManager.GetAxis("Horizontal") * gravityControlScale, -1, 1);
        }

        // The clock runs only while not won, not paused and not in get-ready. Level mode also
        // needs an end trigger whose track is unfinished and controls that are enabled.
        if (!iswin && !getReady.inGetReady && !ispause)
        {
            if (!inFreeMode)
            {
                if (endTrigger != null && !endTrigger.racingTrackFinish && controlButtonEnableFlag)
                {
                    gameTime -= Time.deltaTime;
                }
            }
            else if(controlButtonEnableFlag)
            {
                gameTime -= Time.deltaTime;
            }

            // Running out of time is a loss only in level mode; in free mode it ends the round
            // through the block further down.
            if (gameTime <= 0)
            {
                gameTime = 0;
                if (!inFreeMode)
                {
                    isLose = true;
                }
            }
            timeInfo.FreshTime(gameTime);
        }

        if (controlButtonEnableFlag)
        {
            bool isGravityControlType = IsGravityControlType();

            // Re-applies presses made while controls were disabled; a button held during get-ready
            // takes effect on the first enabled frame.
            if (!isGravityControlType && !tempSteerInput.FloatEqule(ship.ctrldir))
            {
                ship.ctrldir = tempSteerInput;
            }
            if (!tempMotorInput.FloatEqule(ship.motodir))
            {
                ship.motodir = tempMotorInput;
            }
        }

        speedInfo.SetSpeed(ship.GetComponent<Rigidbody>().velocity.magnitude);
        // isWinning makes the win menu, analytics event and freeze happen once.
        if (iswin && !isWinning && !inFreeMode)
        {      
            winKeepTime -= Time.deltaTime;
            if (winKeepTime <= 0)//赢的时候，继续等winKeepTime秒，调整状态
            {
                ispause = true;
                isWinning = true;
                winMenu.Show();
                try
                {
                    GoogleAnalyticsV4.getInstance().LogEvent("LevelWin", Main.GetSingle().nowlevel.ToString(), "User Boat Index : " + Main.GetSingle().nowBoatIndex+" Left Time : "+gameTime, 0);
                }
                catch (System.Exception)
                {
                }
				if (showInstitialAdsInGameWin)
				{
				}

                ship.GetComponent<Rigidbody>().isKinematic = true;
            }
        }

		//自由模式逻辑
		if (inFreeMode && gameTime <= 0) {
			winKeepTime -= Time.deltaTime;
			if (winKeepTime <= 0)//赢的时候，继续等winKeepTime秒，调整状态
			{
				ShowFreeWin ();
			}
		}
		
		// Reaching the finish track overrides a loss that is still waiting out losekeepTime,
		// clearing both loss flags.
		if (endTrigger != null) //失去赛道的控制
		{
			if (isLose && !isLosing && !endTrigger.racingTrackFinish)//输的时候，继续等losekeepTime秒，调整状态
			{
				losekeepTime -= Time.deltaTime;        //isLosing 代表了是否已经produce Lose界面
				if (losekeepTime <= 0)                  //isLose  代表了是否输了（但是可以直接进入到胜利赛道）
				{
					ispause = true;
					isLosing = true;
					lose.Show();
					try
					{
                        GoogleAnalyticsV4.getInstance().LogEvent("LevelLose", Main.GetSingle().nowlevel.ToString(), "User Boat Index : " + Main.GetSingle().nowBoatIndex, 0);
                    }
                    catch (System.Exception)
					{
					}
					// The game-over sound is muted or not to match the saved sound setting before
					// it plays.
					gameOverSound.mute = !Main.GetSingle().isSoundOn;
					gameOverSound.Play();
					if (showInstitialAdsInGameOver)
					{
						ZallalinSDK.Instance().change_priority(1);
						ZallalinSDK.Instance().ShowInterstisialAdmob(string.Empty);
					}

					ship.GetComponent<Rigidbody> ().isKinematic = true;
				}
			}
			else if (endTrigger.racingTrackFinish)
			{
				isLose = false;
				isLosing = false;
			}
		}
		else
		{
			if (isLose && !ispause && inFreeMode)
			{
			}
		}

        // While the session is live, keyboard input is polled on PC builds. After a win, a loss or
        // when time runs out, motor and steering are forced to zero every frame.
        if (!isLose && !iswin && gameTime > 0)
        {
            if (ExtensionMethod.PcPlatform && !ispause && gameTime > 0)
            {
                CheckShipPcInput();
            }
        }
        else
        {
            ship.motodir = 0;
            ship.ctrldir = 0;
        }

        // Unfreezes the boat on the first frame after get-ready ends.
        if (!getReady.inGetReady && ship.GetComponent<Rigidbody>().isKinematic)
        {
            ship.GetComponent<Rigidbody>().isKinematic = false;   
        }
    }

    /// <summary>
    /// Reads the saved control type on each call; true only for tilt control.
    /// </summary>
    static bool IsGravityControlType()
    {
        bool backFlag = false;
        if (PlayerPrefs.GetInt("CtrlType") == (int)GameControlType.TiltControl)
        {
            backFlag = true;
        }
        return backFlag;
    }

	/// <summary>
	/// 固定刷新，检测车的状态
	/// </summary>
	public void CheckShipPcInput ()
	{
		// A key press and its release are handled separately; after a win or loss the boat's
		// inputs and brake are forced off.
		if (!isLose && !iswin) {
			if (Input.GetKeyDown (KeyCode.LeftArrow) || Input.GetKeyDown (KeyCode.A)) {
				OnLeftDown ();
			}
			if (Input.GetKeyUp (KeyCode.LeftArrow) || Input.GetKeyUp (KeyCode.A)) {
				OnLeftUp ();
			}

			if (Input.GetKeyDown (KeyCode.RightArrow) || Input.GetKeyDown (KeyCode.D)) {
				OnRightDown ();
			}
			if (Input.GetKeyUp (KeyCode.RightArrow) || Input.GetKeyUp (KeyCode.D)) {
				OnRightUp ();
			}
					
			if (Input.GetKeyDown (KeyCode.UpArrow) || Input.GetKeyDown (KeyCode.W)) {
				OnForwardDown ();
			}
			if (Input.GetKeyUp (KeyCode.UpArrow) || Input.GetKeyUp (KeyCode.W)) {
				OnForwardUp ();
			}
			if (Input.GetKeyDown (KeyCode.DownArrow) || Input.GetKeyDown (KeyCode.S)) {
				OnBackwardDown ();
			}
			if (Input.GetKeyUp (KeyCode.DownArrow) || Input.GetKeyUp (KeyCode.S)) {
				OnBackwardUp ();
			}

			if (Input.GetKeyDown (KeyCode.LeftShift) ||Input.GetKeyDown (KeyCode.RightShift) || Input.GetKeyDown (KeyCode.J)) {
				OnBrakeDown ();
			}
			if (Input.GetKeyUp (KeyCode.LeftShift) || Input.GetKeyUp (KeyCode.RightShift) || Input.GetKeyUp (KeyCode.J)) {
				OnBrakeUp ();
			}
		} else {
			ship.motodir = 0;
			ship.ctrldir = 0;
			ship.onBrakeState = false;
		}
	}
	//左
	public void OnLeftDown()
	{
        // The buffered value is set even while controls are disabled, so Update can apply it
        // later; the boat itself is only written when controls are enabled.
        tempSteerInput = -1;

        SetButtonImageColor(leftImage, buttonDownColor);

        if (!controlButtonEnableFlag)
        { return; }

        ship.ctrldir = -1;
    }

	public void OnLeftUp()
	{
        // Clears the buffer and the boat only if they still hold left; releasing left while right
        // is held leaves right at 1.
        if (tempSteerInput.FloatEqule(-1))
        {
            tempSteerInput = 0;
        }
        if (ship.ctrldir.FloatEqule(-1)) {
            ship.ctrldir = 0;
        }

        SetButtonImageColor(leftImage, buttonUpColor);
    }

	public void OnRightDown()
	{
        // Same buffering as OnLeftDown, with +1 for right.
        tempSteerInput = 1;
        
        SetButtonImageColor(rightImage, buttonDownColor);

        if (!controlButtonEnableFlag)
        { return; }

        ship.ctrldir = 1;
    }

    public void OnRightUp()
	{
        // Only a steer value of exactly +1 is cleared, so a held left press survives this release.
        if (tempSteerInput.FloatEqule(1))
        {
            tempSteerInput = 0;
        }
        if (ship.ctrldir.FloatEqule(1)) {
            ship.ctrldir = 0;
        }

        SetButtonImageColor(rightImage, buttonUpColor);
    }
	public void OnForwardDown()
	{
        // Throttle is buffered in tempMotorInput the same way steering is buffered in
        // tempSteerInput.
        tempMotorInput = 1;
        
        SetButtonImageColor(forwardImage, buttonDownColor);

        if (!controlButtonEnableFlag)
        { return; }

        ship.motodir = 1;
    }

    public void OnForwardUp()
	{
        // Like the steering releases, this clears throttle only when it still equals this button's
        // value.
        if (tempMotorInput.FloatEqule(1))
        {
            tempMotorInput = 0;
        }
        if (ship.motodir.FloatEqule(1)) {
            ship.motodir = 0;
        }

        SetButtonImageColor(forwardImage, buttonUpColor);
    }

	public void OnBackwardDown()
	{
        // Reverse throttle is buffered as -1 in the same way.
        tempMotorInput = -1;

        SetButtonImageColor(backwardImage, buttonDownColor);

        if (!controlButtonEnableFlag)
        { return; }

        ship.motodir = -1;
    }

    public void OnBackwardUp()
	{
        // Only a throttle value of -1 is cleared here.
        if (tempMotorInput.FloatEqule(-1))
        {
            tempMotorInput = 0;
        }
        if (ship.motodir.FloatEqule(-1))
        {
            ship.motodir = 0;
        }

        SetButtonImageColor(backwardImage, buttonUpColor);
    }

    /// <summary>
    /// Colours every image bound to one control, since a control can have several on-screen
    /// buttons.
    /// </summary>
    public void SetButtonImageColor(Image[] targetArray, Color targetColor)
    {
        for (int i = 0; i < targetArray.Length; i++)
        {
            targetArray[i].color = targetColor;
        }
    }

    public void OnBrakeDown()
	{
		ship.onBrakeState=true;
	}

	public void OnBrakeUp()
	{
		ship.onBrakeState=false;
	}

	/// <summary>
	/// Each scene change goes through Loading with the same settings and a 0.5 s value.
	/// </summary>
	public void LevelSelect()
	{
		Loading.LoadScene ("levelselect",LoadingType.Normal, null, 0.5f, true);
	}

	public void OnGarage()
	{
		Debug.Log ("On Garage");
		Loading.LoadScene ("Garage",LoadingType.Normal, null, 0.5f, true);
	}

	public void GoMain()
	{
		Loading.LoadScene ("gamecover",LoadingType.Normal, null, 0.5f, true);
	}

	public void NextLevel(Button nextLevelButton)
	{
		// Disables the button first so repeated taps do not start several loads.
		nextLevelButton.enabled = false;
		if (Main.GetSingle().nowlevel == Main.GetSingle().totalLevel)
		{
			OnGarage();
		}
		else
		{
			OnGarage();
		}
	}

	//显示暂停界面
	public void ShowPause()
	{
        // Pausing is refused after a win, once the finish track is reached, and while controls are
        // disabled, which covers the get-ready countdown.
        if (iswin || (endTrigger != null && endTrigger.racingTrackFinish) || !controlButtonEnableFlag)
        {
            return;
        }
        ispause = true;
        if (!inFreeMode)
        {
            pause.Show();
        }
        else
        {
            freeModePause.Show();
        }
	}

	//隐藏暂停界面
	public void HidePause()
	{
		ispause = false;
        if (!inFreeMode)
        {
            pause.Hide();
        }
        else
        {
            freeModePause.Hide();
        }

        // Resuming runs a short get-ready countdown, which disables the controls again until it
        // ends.
        ShowGetReady(0.5f);
    }

    public void ShowFreeWin()
    {
		// ispause acts as a guard; in free mode Update keeps calling this each frame after time
		// runs out, and only the first call does anything.
		if (ispause) {
			return;
		}
        ispause = true;
		if (showInstitialAdsInGameWin)
		{
			ZallalinSDK.Instance().change_priority(1);
			ZallalinSDK.Instance().ShowInterstisialAdmob(string.Empty);
		}
        freeModeWinMenu.Show();
    }
    public void HideFreeWin()
    {
		// Returns unless the win menu had paused the game, so a stray call cannot start another
		// get-ready.
		if (!ispause) {
			return;
		}

        ispause = false;
        freeModeWinMenu.Hide();

        ShowGetReady(0.5f);
    }

    /// <summary>
    /// 当是下一轮时，会执行的方法
    /// </summary>
    [ContextMenu("OnNextRound")]
    public void OnNextRound()
    {
        // The round index must advance before ResetFreeModelData, which reads it to pick the new
        // round's time. HideFreeWin only acts while ispause is still set by ShowFreeWin.
        levelTimeManager.currentFreeModeRoundIndex++;
        HideFreeWin();
        ResetFreeModelData();
    }

    //重生关卡
    public void ResetLevel()
	{
		Loading.LoadLevel();
	}

    public void ResetFreeModeLevel()
    {
        Loading.LoadFreeMode();
    }

    public CircleControl GetCloseCircle(List<CircleControl> circleList, Vector3 targetPosition)
    {
        // Linear scan for the circle nearest to targetPosition. The strict comparison keeps the
        // first of equally distant circles, and an empty list returns null.
        float tempMin = float.MaxValue;
        float tempDis = float.MaxValue;

        Vector3 tempDisVector = Vector3.zero;
        int index = -1;

		for (int i = 0; i < circleList.Count; i++) {
			tempDisVector = circleList [i].transform.position - targetPosition;
            tempDis = tempDisVector.magnitude;
            if(tempDis < tempMin)
            {
                tempMin = tempDis;
                index = i;
            }
        }

        if(index == -1)
        {
            return null;
        }

        return circleList[index];
    }

    public void AddBuoyCircle(CircleControl targetCircle)
    {
        // Destroyed circles are pruned first, then the circle is added only if it is not already
        // listed.
        CheckNullBuoyCircle();

        if (!buoyCircles.Contains(targetCircle))
        {
            buoyCircles.Add(targetCircle);
        }
    }

    public float GetBuoyCircleTriggerGrade(int targetCount)
    {
        // One star per third of the circles, with at least one circle per star. With 9 circles and
        // 5 counted the grade is 5 / 3 ≈ 1.67. With 2 circles the unit is raised from 0.67 to 1,
        // so the grade equals the count.
        starUnitCircleCount = buoyCircles.Count / 3f;
        if (starUnitCircleCount < 1)
        {
            starUnitCircleCount = 1;
        }
        starGrade = targetCount / starUnitCircleCount;

        return starGrade;
    }

    /// <summary>
    /// 获取穿过的Circle数量
    /// </summary>
    public int GetCirclesCrossCount()
    {
        int temp = 0;
        for (int i = 0; i < buoyCircles.Count; i++)
        {
            // Counts circles the boat has passed through.
            if (buoyCircles[i].hasCrossTrigger)
            {
                temp++;
            }
        }
        return temp;
    }

    /// <summary>
    /// 获取未穿过的Circle数量
    /// </summary>
    public int GetCirclesMissCount()
    {
        int temp = 0;
        for (int i = 0; i < buoyCircles.Count; i++)
        {
            // Counts circles flagged as missed.
            if (buoyCircles[i].missTriggerFlag)
            {
                temp++;
            }
        }
        return temp;
    }

    public int GetCirclesTriggerCount()
    {
        int temp = 0;
        for (int i = 0; i < buoyCircles.Count; i++)
        {
            // A circle counts as resolved when it was crossed or missed; CircleOnTriggerEnter
            // compares this total with the list size to see if the course is done.
            if (buoyCircles[i].missTriggerFlag || buoyCircles[i].hasCrossTrigger)
            {
                temp++;
            }
        }
        return temp;
    }

    public int GetCirclesUnmissCount()
    {
        int temp = 0;
        for (int i = 0; i < buoyCircles.Count; i++)
        {
            // Counts circles not flagged as missed, whether or not they have been crossed.
            if (!buoyCircles[i].missTriggerFlag)
            {
                temp++;
            }
        }
        return temp;
    }

    public void OnFlyItemTriggerEnter(FlyItem targetFlyItem)
    {
        // In level mode each fly item pays out once; in free mode each trigger while not paused
        // adds flyitemGainTimeCount to the clock.
        if(targetFlyItem.hasBeenTrigger && !inFreeMode)
        {
            return;
        }

        if (inFreeMode)
        {
            if (!ispause)
            {
                TimeIncrease.GetInstance().Show(levelTimeManager.flyitemGainTimeCount);
            }
        }
        else
        {
            targetFlyItem.hasBeenTrigger = true;
            flyItemTotalAward += LevelTimeManager.GetInstance().flyItemFirstTriggerAwardCoinCount;
            flyItemTriggerCount++;
        }
    }

    public void CircleOnTriggerEnter(CircleControl targetCircleControl)
    {
        // Free mode scores every circle passed while not paused. It shows the score tween, removes
        // the circle from the maker, and destroys it one second after its hide time so the hide
        // animation can finish.
        if (inFreeMode)
        {
            if (!ispause)
            {
                crossCircleCount++;
                circleTotalScore += LevelTimeManager.GetInstance().circleSingleScore;
                circleAwardSingleScoreText.text = circleAwardSingleScoreTextHead + LevelTimeManager.GetInstance().circleSingleScore.ToString();

                UITween.ShowTween(circleAwardTweenName);
                CircleTriggerMakerManager.GetInstance().RemoveCircle(targetCircleControl.gameObject);

                FreshFreeModeScores();

                Destroy(targetCircleControl.gameObject, targetCircleControl.circleTween.hideTime + 1);

                TimeIncrease.GetInstance().Show(levelTimeManager.flyitemGainTimeCount);
            }
        }
        else
        {
            // In level mode, once every circle is crossed or missed the boat looks toward the end
            // trigger; otherwise the circle after this one in sibling order is revealed. A circle
            // missing from the list reveals nothing.
            if (GetCirclesTriggerCount() == buoyCircles.Count)
            {
                DW_BoatController.GetSingle().boatLookPark.SetLookTarget(CircleEndTrigger.GetSingle().transform);
            }
            else
            {
                int tempIndex = buoyCircles.IndexOf(targetCircleControl);
                if (tempIndex != -1)
                {
                    tempIndex++;
                    if (tempIndex < buoyCircles.Count)
                    {
                        buoyCircles[tempIndex].ShowCircle();
                    }
                }
            }
            UpDateCirclesGradeState();
        }
    }

    public void FreshFreeModeScores()
    {
        circleTotalScoreText.text = circleTotalScoreTextHead + circleTotalScore.ToString();
    }

    /// <summary>
    /// 更新Circle的星星状态
    /// </summary>
    public void UpDateCirclesGradeState()
    {
        // Refreshes the crossed-count label, then lights one star sprite per grade point and
        // darkens the rest.
        FreeCircleCountState();

        int gradeCount = GetCircleGrade(GetCirclesCrossCount());

        for (int i = 0; i < circleStars.Length; i++)
        {
            if (i < gradeCount)
            {
                circleStars[i].sprite = circleStarLightSprite;
            }
            else
            {
                circleStars[i].sprite = circleStarDarkSprite;
            }
        }
    }

    public int GetCircleGrade(int count)
    {
        int gradeCount = 0;
        // The crossed fraction is compared with the thresholds from highest to lowest. With 10
        // circles and 7 crossed, and thresholds 0.3, 0.6 and 0.9, the fraction 0.7 gives 2 stars.
        // With no circles the division gives NaN, every comparison fails, and the result is 0.
        if ((count * 1.0f) / buoyCircles.Count >= levelTimeManager.starGradePercent[2])
        {
            gradeCount = 3;
        }
        else if ((count * 1.0f) / buoyCircles.Count >= levelTimeManager.starGradePercent[1])
        {
            gradeCount = 2;
        }
        else if ((count * 1.0f) / buoyCircles.Count >= levelTimeManager.starGradePercent[0])
        {
            gradeCount = 1;
        }
        else
        {
            gradeCount = 0;
        }

        return gradeCount;
    }

    void FreeCircleCountState()
    {
        crossCircleCount = GetCirclesCrossCount();
        // The label reads the head text followed by crossed/total, for example "x 3/10".
        completeCircleCountText.text = completeCircleCounthead + crossCircleCount.ToString() + "/" + buoyCircles.Count;
    }

    public int GetCloseHalfStarGrade(int targetCount)
    {
        // Turns the star grade into a whole number, rounding halves up.
        return RoundHalfUpToInt(GetBuoyCircleTriggerGrade(targetCount));
    }

    public int RoundHalfUpToInt(float targetStarGrade)
    {
        // A fractional part of 0.5 or more adds one before the cast drops the fraction. 1.67
        // becomes 2.67 and then 2; 1.4 becomes 1.
        if (targetStarGrade - Mathf.FloorToInt(targetStarGrade) >= 0.5f)
        {
            targetStarGrade++;
        }
        return (int)targetStarGrade;
    }

    /// <summary>
    /// 清理空值
    /// </summary>
    public void CheckNullBuoyCircle()
    {
        // Unity's null check also matches destroyed objects; after a removal the index steps back
        // so the element shifted into that slot is checked too.
        for (int i = 0; i < buoyCircles.Count; i++)
        {
            if (buoyCircles[i] == null)
            {
                buoyCircles.RemoveAt(i);
                i--;
            }
        }
    }

    public void EndSubmit()
    {

    }

    public void ShowGetReady(float delayTime)
    {
        // Disables the controls until the countdown re-enables them, ends any loading screen at
        // once, and then starts the traffic light after delayTime seconds.
        GetSingle().ToggleControlButtonEnable(false);
        CheckLoading();
        getReady.InitTrafficLightShowDelay(delayTime);
    }

    public static void CheckLoading()
    {
        // Runs only when a Loading instance exists.
        if (Loading.GetInstance() != null)
        {
            Loading.GetInstance().FinishImmediate();
        }
    }

    /// <summary>
    /// The log records the new state with a timestamp for tracing get-ready and pause transitions.
    /// </summary>
    public void ToggleControlButtonEnable(bool targetFlag)
    {
        Debug.Log("ToggleControlButtonEnable : " + targetFlag + " Time " + Time.time);
        controlButtonEnableFlag = targetFlag;
    }

    public void CheckSkipButton()
    {
        // Only hides skip buttons; it never shows them.
        if (!IsShowSkipButon())
        {
            for (int i = 0; i < skipButtons.Length; i++)
            {
                skipButtons[i].SetActive(false);
            }
        }
    }

    public bool IsShowSkipButon()
    {
        bool backFlag = true;
        // The next level's key holds -1 when it is absent, so a stored value of 0 or more means
        // that level is already unlocked and skipping is not offered. Skipping is also hidden at
        // or past the last level.
        if(backFlag && PlayerPrefs.GetInt("Level" + (Main.GetSingle().nowlevel + 1), -1) >= 0)
        {
            backFlag = false;
        }
        if(backFlag && Main.GetSingle().nowlevel >= Main.GetSingle().totalLevel)
        {
            backFlag = false;
        }
        Debug.Log("IsShowSkipButon : " + Main.GetSingle().nowlevel + " --> Result : " + backFlag);
        return backFlag;
    }

    public void skipnextlevel()
    {
		// Unlocks the next level by writing 0 only when no value is stored, so an existing value
		// is kept. It then advances the level index and reloads.
		if (PlayerPrefs.GetInt ("Level" + (Main.GetSingle ().nowlevel + 1), -1) == -1)
		{
			PlayerPrefs.SetInt ("Level" + (Main.GetSingle().nowlevel + 1), 0);
		}
        Main.GetSingle().nowlevel++;
        Loading.LoadLevel();
    }
	public void showNoAD(){
	}
}
