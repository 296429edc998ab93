/*
 * Runs a garage screen where the player steps through a list of boats, unlocks them with coins or
 * a store item, raises their level, and picks or buys paint colours. Start loads the saved boat
 * data and levels, puts the saved boat at the centre and shows it through ToggleBoat. ToggleBoat
 * is the shared step for selecting, unlocking and buying colours: it records the index in Main,
 * saves it, and refreshes the stat bars, lock panel and colour buttons. Coin spending checks
 * Main.GetSingle() before paying, and a shortfall opens an info window naming "GoShop".
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.UI;

public class GarageControl : MonoBehaviour
{
    public UnityEngine.UI.Button[] buttons;
    public GameObject panelGarage;
    public GameObject panelMenu;

    public Image paintImage;
    public Image upgradeImage;
    public UnityEngine.UI.Text upgradeCoin;
    public levelContral levelct;
    public GameObject animoney;
    public GameObject daily;

    public GameObject panelUnlockPaint;

    public GameObject panelUnlockPaintYesNo;

    public bool isWatchedToUnlock;

    public BoatUnlockPrices boatUnlockPrices;

    public ScrollInfo scrollInfo;

    public int maxPageOffset = 10;

    public CarSelectItem[] boatList;

    public Transform pages;

    public Vector3 currentPosition;

    public float tweenDuration = 0.5f;

    public float boatOffset = 0.2f;

    public bool tweeningFlag = false;

    public Color enableColor;

    public Color disableColor;

    public Button preBoatButton;

    public Image preBoatButtonImage;

    public Button nextBoatButton;

    public Image nextBoatButtonImage;

    /// <summary>
    /// When false, Update greys out the previous and next buttons at the two ends of the list;
    /// NextBoat and PreBoat still wrap with a modulo either way.
    /// </summary>
    public bool loopBoat = false;

    /// <summary>
    /// After each ToggleBoat show call this equals MainInstance.nowBoatIndex. Some methods read one
    /// and some read the other, so both must change together.
    /// </summary>
    public int currentBoatIndex;
    public int currentBodyColorIndex;

    public Image maxSpeedSlot;

    public float speedMaxValue;

    public Image handlingSlot;

    public float handlingMaxValue;

    public Image[] boatColors;

    public AudioSource bodyColorSound;
    public AudioSource menuClickSound;

    /// <summary>
    /// boatColorUnlock, boatColorUnlockCoinCount and boatColors are read by the same colour index
    /// in FreshColorUnlockButton. Each must be at least as long as the shown boat's boatColors
    /// array.
    /// </summary>
    public List<Button> boatColorUnlock = new List<Button>();

    public List<Text> boatColorUnlockCoinCount = new List<Text>();

    /// <summary>
    /// A button's position in this list is the colour index it selects.
    /// </summary>
    public List<Button> colorSelectIndexButton;

    public float shakeUnlockScaleDuration = 0.5f;
    public float shakeUnlockScaleStrenght = 0.25f;

    public RectTransform infoPanel;

    public Button playButton;

    public Image playButtonImage;

    public Button boatCoinUnlock;

    public Text unlockCoinCountText;

    public StoreItem boatUnlockStoreItem;

    public Text boatUnlockStoreItemPrice;

    public GameObject lockButtonsPanel;

    public RectTransform lockedRectTransform;

    public RectTransform unlockRectTransform;

    /// <summary>
    /// Set in Awake, so GetInstance returns null until an Awake has run; if several instances
    /// exist, the last one to wake is returned.
    /// </summary>
    private static GarageControl _instance = null;

    public AudioSource buyColorSound;

    public AudioSource upgradeSound;

    public Main MainInstance;

    public Color removeAdsButtonDisableColor;

    public Color removeAdsButtonEnableColor;

    public GameObject addCoinButtonItem;

    public static GarageControl GetInstance()
    {
        return _instance;
    }

    void Awake()
    {
        _instance = this;
    }

    // Use this for initialization
    void Start()
    {
        // Boat data has to be loaded before initLevel reads levels from it, and each item's Init
        // runs before ToggleBoat shows the first boat.
        boatUnlockPrices = BoatUnlockPrices.GetInstance();
        boatUnlockPrices.LoadBoatData();
        speedMaxValue = LevelTimeManager.GetInstance().speedMaxValue;
        handlingMaxValue = LevelTimeManager.GetInstance().handlingMaxValue;

        MainInstance = Main.GetSingle();

        for (int i = 0; i < boatList.Length; i++)
        {
            boatList[i].Init();
        }
        initLevel();

        currentBoatIndex = MainInstance.nowBoatIndex;
        // The saved boat is placed at the centre directly. Because currentBoatIndex already equals
        // the shown index, Show gets the same index twice with zero duration.
        boatList[currentBoatIndex].XLocalPosition = 0f;
        boatList[currentBoatIndex].YLocalPosition = 0f;

        ToggleBoat(MainInstance.nowBoatIndex, true, 0, 0f);

        // The paint tab is opened first; the daily panel is switched on only when
        // DailyBonusCtrl.IsGot() returns false.
        paintClick();
        freshLevel();
        if (!DailyBonusCtrl.IsGot()) { daily.SetActive(true); }
    }

    // Update is called once per frame
    void Update()
    {
        // Button state is recomputed every frame from nowBoatIndex. With five boats, index 0
        // disables the previous button and index 4 disables the next one. The buttons are turned
        // off through enabled, not interactable.
        if (!loopBoat)
        {
            if (MainInstance.nowBoatIndex == 0)
            {
                preBoatButton.enabled = false;
                preBoatButtonImage.color = disableColor;
            }
            else
            {
                preBoatButton.enabled = true;
                preBoatButtonImage.color = enableColor;
            }

            if (MainInstance.nowBoatIndex == boatList.Length - 1)
            {
                nextBoatButton.enabled = false;
                nextBoatButtonImage.color = disableColor;
            }
            else
            {
                nextBoatButton.enabled = true;
                nextBoatButtonImage.color = enableColor;
            }
        }
    }

    public void initLevel()
    {
        for (int i = 0; i < boatList.Length; i++)
        {
            boatList[i].level = boatUnlockPrices.getBoatLevel(i);
        }
    }

    /// <summary>
    /// The hide call must come first. Only a show changes currentBoatIndex, so the hide still uses
    /// the old index, and Show gets the old index as the slide origin. With four boats at index 3,
    /// (3 + 4 + 1) % 4 gives 0, which wraps to the first boat.
    /// </summary>
    public void NextBoat()
    {
        ToggleBoat(currentBoatIndex, false, 1, tweenDuration);
        ToggleBoat((currentBoatIndex + boatList.Length + 1) % boatList.Length, true, 1, tweenDuration);
        NotificationCenter.DefaultCenter.PostNotification(this, "ResetCamera");
        freshLevel();
    }

    /// <summary>
    /// Adding boatList.Length keeps the remainder non-negative, because C# % keeps the sign of the
    /// left operand. With four boats at index 0, (0 + 4 - 1) % 4 gives 3.
    /// </summary>
    public void PreBoat()
    {
        ToggleBoat(currentBoatIndex, false, -1, tweenDuration);
        ToggleBoat((currentBoatIndex + boatList.Length - 1) % boatList.Length, true, -1, tweenDuration);
        NotificationCenter.DefaultCenter.PostNotification(this, "ResetCamera");
        freshLevel();
    }

    /// <summary>
    /// Running tweens are killed and the scale is reset to one before each shake, so repeated
    /// shakes start from the same size. Other methods call this with null.
    /// </summary>
    public void ShakeBoatUnlockButtons(Button evt)
    {
        DG.Tweening.DOTween.Kill(boatCoinUnlock.transform);
        boatCoinUnlock.transform.localScale = Vector3.one;
        boatCoinUnlock.transform.DOShakeScale(shakeUnlockScaleDuration, shakeUnlockScaleStrenght);

        DG.Tweening.DOTween.Kill(boatUnlockStoreItem.transform);
        boatUnlockStoreItem.transform.localScale = Vector3.one;
        boatUnlockStoreItem.transform.DOShakeScale(shakeUnlockScaleDuration, shakeUnlockScaleStrenght);
    }

    /// <summary>
    /// The shortfall message comes from this check. UnlockCurrentBoat then acts only if PayCoins
    /// reports success.
    /// </summary>
    public void OnBoatUnlockClick(Button evt)
    {
        if (Main.GetSingle().EnoughtCoin(boatUnlockPrices.boatUnlockCoins[currentBoatIndex]))
        {
            UnlockCurrentBoat(boatCoinUnlock);
        }
        else
        {
            InfoWindowsCtrl.AddInfo(this.gameObject, "Not enough cash!\nDo you wanna buy some?", "GoShop", false, string.Empty);
        }
    }

    public void UnlockCurrentBoat(Button evt)
    {
        if (Main.GetSingle().PayCoins(boatUnlockPrices.boatUnlockCoins[currentBoatIndex], true))
        {
            UnlockCurrentBoatSuccessed(currentBoatIndex);
        }
    }

    /// <summary>
    /// The coin path passes purchaseFlag false. A true flag also calls SetHasBuyRemoveAds. The
    /// final ToggleBoat call skips Show and only re-reads the unlock state, so the lock panel
    /// switches to the unlocked layout.
    /// </summary>
    public void UnlockCurrentBoatSuccessed(int boatIndex, bool purchaseFlag = false)
    {
        GoogleAnalyticsV4.getInstance().LogEvent("Unlock Boat Successed : is purchase ", purchaseFlag.ToString(), "index : ", boatIndex);
        boatUnlockPrices.UnlockBoat(boatIndex);

        if (purchaseFlag)
        {
            ZallalinSDKManager.GetInstance().SetHasBuyRemoveAds();
        }

        ToggleBoat(boatIndex, true, 1, 0f, true);
    }

    /// <summary>
    /// upgradeClick and paintClick are mirror images: each shows one image and tween list and hides
    /// the other.
    /// </summary>
    public void upgradeClick()
    {
        upgradeImage.gameObject.SetActive(true);
        paintImage.gameObject.SetActive(false);
        UITween.HideTween("PaintList");
        UITween.ShowTween("upgradeList");
    }

    public void noAD()
    {
        print("no ad.....");
        InfoWindowsCtrl.AddInfo(this.gameObject, WatchAdToUnlockItem.noAdsAvailable, string.Empty, true, string.Empty);
    }

    public void fullSuccess()
    {
        // Sets the current boat straight to maxBoatLevel, the cap that upgradeByCoins also enforces.
        CarSelectItem targetItem = boatList[MainInstance.nowBoatIndex];
        targetItem.level = boatUnlockPrices.maxBoatLevel;

        targetItem.FreshData(ref maxSpeedSlot, speedMaxValue, ref handlingSlot, handlingMaxValue);

        // The new level is saved under nowBoatIndex, after the stat bars were redrawn from it.
        boatUnlockPrices.setBoatLevel(MainInstance.nowBoatIndex, targetItem.level);

        freshLevel();
        // The sound is muted rather than skipped when sound is off, so Play is called in every
        // case.
        upgradeSound.mute = !MainInstance.isSoundOn;
        upgradeSound.Play();
        UITween.HideTween("maxbg");
    }

    public void upgradeByCoins()
    {
        CarSelectItem targetItem = boatList[MainInstance.nowBoatIndex];
        // Upgrades apply only to unlocked boats below maxBoatLevel; otherwise the call does nothing
        // at all.
        if (boatUnlockPrices.boatUnlockFlag[MainInstance.nowBoatIndex] && targetItem.level < boatUnlockPrices.maxBoatLevel)
        {
            // The coin total is compared directly with upgradeprice, so 900 coins against a price
            // of 1000 shows the shortfall window.
            if (Main.GetSingle().coin < boatUnlockPrices.upgradeprice)
            {
                InfoWindowsCtrl.AddInfo(this.gameObject, "Not enough cash!\nDo you wanna buy some?", "GoShop", false, string.Empty);
            }
            else
            {
                // Affordability was checked just above, so the level rises by exactly one right
                // after paying.
                Main.GetSingle().PayCoins(boatUnlockPrices.upgradeprice, false);
                targetItem.level++;

                targetItem.FreshData(ref maxSpeedSlot, speedMaxValue, ref handlingSlot, handlingMaxValue);

                boatUnlockPrices.setBoatLevel(MainInstance.nowBoatIndex, targetItem.level);
                upgradeSound.mute = !MainInstance.isSoundOn;
                upgradeSound.Play();
                Debug.Log(" Play upgrade Sound ");
                freshLevel();
            }
        }
    }

    /// <summary>
    /// Each bar is the stat divided by its maximum. A maxRigidbodyVelocity of 30 with speedMaxValue
    /// 40 fills the speed bar to 0.75.
    /// </summary>
    public void freshTips()
    {
        maxSpeedSlot.GetComponent<Image>().fillAmount = boatList[MainInstance.nowBoatIndex].targetBoat.maxRigidbodyVelocity / speedMaxValue;

        handlingSlot.GetComponent<Image>().fillAmount = boatList[MainInstance.nowBoatIndex].targetBoat.RotationSpeed / handlingMaxValue;
    }

    public void paintClick()
    {
        upgradeImage.gameObject.SetActive(false);
        paintImage.gameObject.SetActive(true);
        UITween.HideTween("upgradeList");
        UITween.ShowTween("PaintList");
    }

    /// <summary>
    /// All add-coin buttons are hidden before the store opens with no target.
    /// </summary>
    public void OnAddCoin(Button evt)
    {
        GameCoins.HideAllAddCoinButton();
        StoreControl.ShowStore(null);
    }

    /// <summary>
    /// With showFlag false, the boat at index only slides out. With showFlag true, Show animates it
    /// in from the old currentBoatIndex unless onlyRefreshInfo is set. The index is then stored,
    /// saved and used to refresh the bars, lock or unlock panel, colour buttons and paint.
    /// </summary>
    public void ToggleBoat(int index, bool showFlag = true, int moveDirection = 1, float duration = 0.5f, bool onlyRefreshInfo = false)
    {
        Debug.Log("Toggle Boat: " + index + " --> Flag " + showFlag);

        if (showFlag)
        {
            if (!onlyRefreshInfo)
            {
                boatList[index].Show(currentBoatIndex, index, moveDirection, duration, boatOffset);
            }

            // This assignment comes after Show because Show needs the previous index.
            currentBoatIndex = index;

            // The selection is saved each time a boat is shown, including the first call from
            // Start.
            MainInstance.nowBoatIndex = currentBoatIndex;
            MainInstance.SaveBoatData();

            freshTips();

            if (this.boatUnlockPrices.boatUnlockFlag[index])
            {
                SetUnlockInfoPanel();
                TogglePlayButton(true);
            }
            else
            {
                TogglePlayButton(false);
                SetLockInfoPanel();
                // For a locked boat, the coin price, the store price and the store item's goodId
                // and targetNumber are all filled for this index, so a store purchase refers to
                // the boat on screen.
                unlockCoinCountText.text = this.boatUnlockPrices.boatUnlockCoins[index].ToString();
                boatUnlockStoreItemPrice.text = "$ " + this.boatUnlockPrices.priceUnlock[index];
                boatUnlockStoreItem.goodId = boatUnlockPrices.priceGoodId[index];
                boatUnlockStoreItem.targetNumber = index;
            }

            FreshColorUnlockButton(index);
            // The boat is repainted with its painter's stored currentColorIndex, so a newly shown
            // boat keeps its chosen colour.
            ToggleColor(index, boatList[index].boatPainter.currentColorIndex, true);
        }
        else
        {
            boatList[index].Hide(moveDirection, duration, boatOffset);
        }
    }

    void TogglePlayButton(bool flag)
    {
    }

    /// <summary>
    /// On an unlocked boat, the button's position in boatColorUnlock gives the colour and its cost,
    /// and a button not in the list does nothing. On a locked boat, a warning is shown, the scroll
    /// info restarts after the warning's duration, and the unlock buttons shake.
    /// </summary>
    public void OnColorlockClick(Button evt)
    {
        if (boatUnlockPrices.boatUnlockFlag[currentBoatIndex])
        {
            int targetIndex = boatColorUnlock.IndexOf(evt);
            if (targetIndex != -1)
            {
                if (Main.GetSingle().EnoughtCoin(boatList[currentBoatIndex].boatPainter.boatColorsUnlockCost[targetIndex]))
                {
                    UnlockCurrentBoatColor(evt);
                }
                else
                {
                    InfoWindowsCtrl.AddInfo(this.gameObject, "Not enough cash!\nDo you wanna buy some?", "GoShop", false, string.Empty);
                }
            }
        }
        else
        {
            Dialog.ShowWarningMessage("Please unlock the jet ski!");
            scrollInfo.EndScroll();
            scrollInfo.BeginScorllWithDelay(Dialog.GetDialog().warningMessageDuration);
            ShakeBoatUnlockButtons(null);
        }
    }

    public void GoShop()
    {
        Loading.LoadScene("Store", LoadingType.Normal);
    }

    /// <summary>
    /// colorLockButton stores this so that UnlockBtn and watchAdUnlockPaint, later called from
    /// panels without a button, know which colour was chosen. If it is still null, IndexOf finds no
    /// match and nothing is unlocked.
    /// </summary>
    Button clickedColorButton = null;

    public void UnlockBtn()
    {
        OnColorlockClick(clickedColorButton);
    }

    /// <summary>
    /// The stored PlayerPrefs flag picks the panel: 1 opens the yes/no panel, and any other value
    /// opens the watch panel. watchToLockBtn writes 1 under the same key, so clicks after that go
    /// to the yes/no panel.
    /// </summary>
    public void colorLockButton(Button evt)
    {
        clickedColorButton = evt;
        isWatchedToUnlock = PlayerPrefs.GetInt("isWatchedToUnlock", 0) == 1;
        if (isWatchedToUnlock)
        {
            panelUnlockPaintYesNo.SetActive(true);
        }
        else
        {
            panelUnlockPaint.SetActive(true);
        }
    }

    public void watchToLockBtn()
    {
        PlayerPrefs.SetInt("isWatchedToUnlock", 1);
    }

    /// <summary>
    /// Only the panel that is active in the hierarchy is switched off, so this can run whichever of
    /// the two panels is open.
    /// </summary>
    public void closeUnlockPanel()
    {
        if (panelUnlockPaint.activeInHierarchy)
        {
            panelUnlockPaint.SetActive(false);
        }
        if (panelUnlockPaintYesNo.activeInHierarchy)
        {
            panelUnlockPaintYesNo.SetActive(false);
        }
    }

    public void watchAdUnlockPaint()
    {
        Debug.Log("watchAdUnlockPaint :");
        // If clickedColorButton is not in boatColorUnlock, no colour is unlocked, but the sound still
        // plays and the panels still close.
        int targetIndex = this.boatColorUnlock.IndexOf(this.clickedColorButton);
        if (targetIndex != -1)
        {
            // Here the colour is unlocked without any payment. The ToggleBoat call then refreshes
            // the lock buttons and info without moving the boat.
            boatList[currentBoatIndex].boatPainter.SetBoatColorUnlock(targetIndex);
            ToggleColor(currentBoatIndex, targetIndex, true);
            ToggleBoat(currentBoatIndex, true, 1, 0f, true);
        }
        PlayColorSound();
        closeUnlockPanel();
    }

    /// <summary>
    /// Here PayCoins decides the outcome. If it fails, no message is shown, but the unlock panel
    /// still closes.
    /// </summary>
    public void UnlockCurrentBoatColor(Button evt)
    {
        Debug.Log("UnlockCurrentBoatColor :" + evt.name);
        int targetIndex = boatColorUnlock.IndexOf(evt);
        if (targetIndex != -1)
        {
            if (Main.GetSingle().PayCoins(boatList[currentBoatIndex].boatPainter.boatColorsUnlockCost[targetIndex], false))
            {
                // The buy sound is set to non-looping and muted to match Main's sound setting
                // before it plays.
                buyColorSound.mute = !MainInstance.isSoundOn;
                buyColorSound.playOnAwake = false;
                buyColorSound.loop = false;
                buyColorSound.Play();

                boatList[currentBoatIndex].boatPainter.SetBoatColorUnlock(targetIndex);
                ToggleColor(currentBoatIndex, targetIndex, true);
                ToggleBoat(currentBoatIndex, true, 1, 0f, true);
            }
        }
        Debug.Log("UnlockCurrentBoatColor" + targetIndex);

        closeUnlockPanel();
    }

    /// <summary>
    /// On an unlocked boat, the colour is chosen by the button's position in
    /// colorSelectIndexButton. On a locked boat, the click sound restarts, a warning is shown and
    /// the unlock buttons shake; unlike OnColorlockClick, the scroll info is not restarted.
    /// </summary>
    public void OnColorIndex(Button evt)
    {
        if (boatUnlockPrices.boatUnlockFlag[currentBoatIndex])
        {
            int targetIndex = colorSelectIndexButton.IndexOf(evt);

            if ((targetIndex != -1))
            {
                ToggleColor(currentBoatIndex, targetIndex, true);
                PlayColorSound();
            }
        }
        else
        {
            if (menuClickSound.isPlaying)
            {
                menuClickSound.Stop();
            }

            menuClickSound.Play();

            Dialog.ShowWarningMessage("Please unlock the jet ski!");
            ShakeBoatUnlockButtons(null);
        }
    }

    /// <summary>
    /// Stopping before Play restarts the clip from its start, so each quick click is heard.
    /// </summary>
    void PlayColorSound()
    {
        if (bodyColorSound.isPlaying)
        {
            bodyColorSound.Stop();
        }
        bodyColorSound.Play();
    }

    /// <summary>
    /// The "maxbg" tween is hidden once the current boat reaches maxBoatLevel and shown below it.
    /// levelct gets setStart before the level is passed to it.
    /// </summary>
    public void freshLevel()
    {
        if (boatList[MainInstance.nowBoatIndex].level >= boatUnlockPrices.maxBoatLevel)
        {
            UITween.HideTween("maxbg");
        }
        else {
            UITween.ShowTween("maxbg");
        }
        levelct.setStart();
        levelct.setLevel(boatList[MainInstance.nowBoatIndex].level);
    }

    /// <summary>
    /// For each of the boat's colours, a locked colour shows its buy button with the cost, and an
    /// unlocked one hides it. Each swatch takes the painter's colour in every case. With colours 0
    /// and 1 unlocked and colour 2 costing 500, only the third button shows, labelled "500".
    /// </summary>
    public void FreshColorUnlockButton(int boatIndex)
    {
        Debug.Log("Fresh Color Unlock Flag : " + boatIndex);

        for (int i = 0; i < boatList[boatIndex].boatPainter.boatColors.Length; i++)
        {
            if (!boatList[boatIndex].boatPainter.GetBoatColorUnlock(i))
            {
                boatColorUnlock[i].gameObject.SetActive(true);
                boatColorUnlockCoinCount[i].text = boatList[boatIndex].boatPainter.boatColorsUnlockCost[i].ToString();
            }
            else
            {
                boatColorUnlock[i].gameObject.SetActive(false);
            }

            boatColors[i].color = boatList[boatIndex].boatPainter.boatColors[i];
        }
    }

    /// <summary>
    /// Only a true showFlag does anything; it paints the boat at boatIndex with colorIndex.
    /// </summary>
    public void ToggleColor(int boatIndex, int colorIndex, bool showFlag)
    {
        if (showFlag)
        {
            boatList[boatIndex].boatPainter.Paint(colorIndex);
        }
        else
        {
        }
    }

    public void onSetting()
    {
        Loading.LoadScene("howtoplay", LoadingType.Normal);
    }

    public void GoBack()
    {
        Loading.LoadScene("gamecover", LoadingType.Normal);
    }
    /// <summary>
    /// The first entry of buttons must carry a TwoStateButton. When it is selected, the garage
    /// panel opens and the menu panel closes; otherwise it is set as chosen.
    /// </summary>
    public void onGarage()
    {
        if (buttons[0].GetComponent<TwoStateButton>().isSelected)
        {
            if (panelGarage != null && !panelGarage.activeInHierarchy)
            {
                panelGarage.SetActive(true);
                if (panelMenu != null && panelMenu.activeInHierarchy)
                {
                    panelMenu.SetActive(false);
                }
            }
        }
        else
        {
            buttons[0].GetComponent<TwoStateButton>().SetChoosed();
        }
    }

    /// <summary>
    /// If the current boat is locked, an unlocked boat is shown before the menu opens.
    /// </summary>
    public void onMenu()
    {
        if (boatUnlockPrices.boatUnlockFlag[currentBoatIndex])
        {

        }
        else
        {
            int targetIndex = 0;
            // The loop runs from the end and overwrites targetIndex at each unlocked entry, so it
            // stops at the lowest unlocked index. Flags false, true, false, true give 1. If no
            // boat is unlocked, it stays 0.
            for (int i = boatUnlockPrices.boatUnlockFlag.Count - 1; i >= 0; i--)
            {
                if (boatUnlockPrices.boatUnlockFlag[i])
                {
                    targetIndex = i;
                }
            }
            ToggleBoat(currentBoatIndex, false, 1, tweenDuration);
            ToggleBoat((targetIndex) % boatList.Length, true, 1, tweenDuration);
        }

        if (panelGarage != null && panelGarage.activeInHierarchy)
        {
            panelGarage.SetActive(false);
        }

        if (panelMenu != null && !panelMenu.activeInHierarchy)
        {
            panelMenu.SetActive(true);
        }
    }

    public void OnLevelSelect()
    {
        Loading.LoadScene("levelselect", LoadingType.Normal);
    }

    public void onFreeMode()
    {
        Loading.LoadScene("HighScore", LoadingType.Normal);
    }

    public void OnPlay()
    {
        Loading.LoadScene("levelselect", LoadingType.Normal);
    }

    public void OnStore()
    {
        StoreControl.ShowStore(null);
    }

    /// <summary>
    /// The unlock layout hides the lock panel, scales the lock buttons to zero, and moves and
    /// resizes infoPanel to the unlocked reference rect. SetLockInfoPanel does the reverse with the
    /// locked rect. Both can be run from the inspector's context menu.
    /// </summary>
    [ContextMenu("SetUnlockInfoPanel")]
    public void SetUnlockInfoPanel()
    {
        UITween.HideTween("lockpanel");
        lockButtonsPanel.transform.localScale = Vector3.zero;
        infoPanel.localPosition = unlockRectTransform.localPosition;
        infoPanel.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, unlockRectTransform.rect.height);
    }

    [ContextMenu("SetLockInfoPanel")]
    public void SetLockInfoPanel()
    {
        UITween.ShowTween("lockpanel");
        lockButtonsPanel.transform.localScale = Vector3.one;
        infoPanel.localPosition = lockedRectTransform.localPosition;
        infoPanel.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, lockedRectTransform.rect.height);
    }

    /// <summary>
    /// The coins are added before the sound plays, using the AudioSource on this same GameObject.
    /// Invoke finds hideAnimoney by its name string after 0.5 s, so the string must match the
    /// method name.
    /// </summary>
    public void GainCount(int count)
    {
        animoney.SetActive(true);
        UITween.ShowTween("animoney");
        Main.GetSingle().GainCoin(count, false);
        GetComponent<AudioSource>().Play();
        Invoke("hideAnimoney", 0.5f);
    }

    public void hideAnimoney()
    {
        UITween.HideTween("animoney");
        animoney.SetActive(false);
    }
}
