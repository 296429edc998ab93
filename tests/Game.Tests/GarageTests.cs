/*
 * Checks the garage screen by building its scene by hand in OpenGarage, wiring every GarageControl
 * field to a new object, then calling the handlers directly. Each test asserts on coins, saved
 * preferences, tween visibility and UI state. Every test starts from the empty world and cleared
 * preferences that the GameTest constructor sets up, so any saved boat index, level or unlock must
 * be written before OpenGarage runs its frame. The last test checks the boat data store on its
 * own, with no scene.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GarageTests : GameTest
{
    /// <summary>
    /// OpenGarage sets this on every call, and Shown reads it; a test that reopens the garage after
    /// a scene change gets the new instance through this field.
    /// </summary>
    GarageControl garage;

    /// <summary>The Garage scene as the host builds it: GarageControl, one CarSelectItem per boat and the panels it drives.</summary>
    GarageControl OpenGarage(int coins = 100000)
    {
        // The balance is set before anything is built so the frame run at the end already sees it;
        // tests pass small amounts to reach the not-enough-cash paths.
        Main.GetSingle().coin = coins;
        Obj("FWindow");
        Transform root = Obj("Garage").transform;
        // Each panel tween is named after its object so the Tween helper can find it by that name.
        Tween2("lockpanel", root); Tween2("maxbg", root); Tween2("PaintList", root); Tween2("upgradeList", root);
        Transform pages = Obj("Pages", root).transform;
        List<CarSelectItem> boats = new List<CarSelectItem>();
        // Four boats with distinct base stats: boat i gets top speed 18 + i and rotation speed 10
        // + i, so boat 1 starts from 19 and 11, the bases behind the stat-bar asserts.
        for (int i = 0; i < 4; i++)
        {
            CarSelectItem item = Add<CarSelectItem>("Boat" + i, pages);
            item.targetBoat = item.gameObject.AddComponent<DW_BoatController>();
            item.targetBoat.maxRigidbodyVelocity = 18 + i;
            item.targetBoat.RotationSpeed = 10 + i;
            // The body renderer is a child, which is where the tests read the painted colour
            // through GetComponentInChildren.
            Add<MeshRenderer>("Body", item.transform);
            item.boatPainter = item.gameObject.AddComponent<BoatPainter>();
            item.boatPainter.boatIndex = i;
            item.boatPainter.boatColors = new[] { Color.white, Color.red, Color.blue };
            // Colour 0 costs nothing, which is why its lock button is expected hidden; colour 1
            // costs 500, the amount shown and charged in the paint tests.
            item.boatPainter.boatColorsUnlockCost = new[] { 0, 500, 800 };
            boats.Add(item);
        }
        Obj("ScrollInfo", root).SetActive(false);
        GameObject g = Obj("GarageControl", root);
        g.AddComponent<AudioSource>();
        garage = g.AddComponent<GarageControl>();
        garage.boatList = boats.ToArray();
        garage.pages = pages;
        garage.buttons = new[] { Add<Button>("GarageButton", root) };
        garage.buttons[0].gameObject.AddComponent<TwoStateButton>();
        garage.panelGarage = Obj("PanelGarage", root);
        garage.panelMenu = Obj("PanelMenu", root);
        garage.paintImage = Add<Image>("Paint", root);
        garage.upgradeImage = Add<Image>("Upgrade", root);
        garage.levelct = Add<levelContral>("Levels", root);
        garage.levelct.levelImages = new[] { Add<Image>("L1", root), Add<Image>("L2", root), Add<Image>("L3", root), Add<Image>("L4", root), Add<Image>("L5", root) };
        garage.animoney = Obj("AniMoney", root);
        garage.animoney.AddComponent<UITween>().tweenName = "animoney";
        garage.daily = Obj("Daily", root);
        // The daily panel starts inactive; the opening test expects the garage to activate it
        // while the bonus is still untaken.
        garage.daily.SetActive(false);
        DailyBonusCtrl daily = garage.daily.AddComponent<DailyBonusCtrl>();
        // A one-wide range on the first bonus item lets the daily test expect exactly 300 coins.
        daily.items = new[] { new DayBonusItem { minRan = 300, maxRan = 301 }, new DayBonusItem() };
        garage.panelUnlockPaint = Obj("UnlockPaint", root);
        garage.panelUnlockPaintYesNo = Obj("UnlockPaintYesNo", root);
        // Both paint-unlock panels start hidden so the paint test can see colorLockButton open one
        // and UnlockBtn close it.
        garage.panelUnlockPaint.SetActive(false);
        garage.panelUnlockPaintYesNo.SetActive(false);
        garage.scrollInfo = Add<ScrollInfo>("Scroll", root);
        garage.scrollInfo.scrollText = Obj("Tip", garage.scrollInfo.transform).AddComponent<RectTransform>();
        garage.preBoatButton = Add<Button>("Pre", root);
        garage.preBoatButtonImage = garage.preBoatButton.gameObject.AddComponent<Image>();
        garage.nextBoatButton = Add<Button>("Next", root);
        garage.nextBoatButtonImage = garage.nextBoatButton.gameObject.AddComponent<Image>();
        // The arrow-button images take one of these two tints, and the opening test compares the
        // Next image against enableColor.
        garage.disableColor = Color.black;
        garage.enableColor = Color.white;
        garage.maxSpeedSlot = Add<Image>("Speed", root);
        garage.handlingSlot = Add<Image>("Handling", root);
        garage.boatColors = new[] { Add<Image>("C0", root), Add<Image>("C1", root), Add<Image>("C2", root) };
        garage.bodyColorSound = Add<AudioSource>("BodySound", root);
        garage.menuClickSound = Add<AudioSource>("ClickSound", root);
        garage.buyColorSound = Add<AudioSource>("BuySound", root);
        garage.upgradeSound = Add<AudioSource>("UpgradeSound", root);
        // Three lock buttons and cost labels, one per colour index, matching the three colours
        // each painter holds.
        for (int i = 0; i < 3; i++)
        {
            garage.boatColorUnlock.Add(Add<Button>("Lock" + i, root));
            garage.boatColorUnlockCoinCount.Add(Txt("Cost" + i, root));
        }
        garage.colorSelectIndexButton = new List<Button> { Add<Button>("Pick0", root), Add<Button>("Pick1", root), Add<Button>("Pick2", root) };
        garage.infoPanel = Obj("Info", root).AddComponent<RectTransform>();
        garage.lockedRectTransform = Obj("Locked", root).AddComponent<RectTransform>();
        garage.unlockRectTransform = Obj("Unlocked", root).AddComponent<RectTransform>();
        garage.boatCoinUnlock = Add<Button>("CoinUnlock", root);
        garage.unlockCoinCountText = Txt("UnlockCoins", root);
        garage.boatUnlockStoreItem = Add<StoreItem>("StoreItem", root);
        garage.boatUnlockStoreItemPrice = Txt("Price", root);
        garage.lockButtonsPanel = Obj("LockButtons", root);
        // One frame lets the components run their start-up, which loads the saved boat, level and
        // colours before the caller asserts on them.
        Engine.Frame();
        return garage;
    }

    static void Tween2(string name, Transform root) { Obj(name, root).AddComponent<UITween>().tweenName = name; }
    /// <summary>
    /// The boat currently on display; usable only after OpenGarage has set the field.
    /// </summary>
    CarSelectItem Shown { get { return garage.boatList[garage.currentBoatIndex]; } }

    [Fact]
    public void OpeningShowsTheSavedBoatWithItsStatsAndState()
    {
        // Preferences are written before opening: the garage should start on saved boat 1, with
        // engine level 3 stored under the per-boat key.
        PlayerPrefs.SetInt("BoatIndex", 1);
        PlayerPrefs.SetInt(PlayPrefKeys.engineCurrentLevel + 1, 3);
        OpenGarage();
        Assert.Equal(1, garage.currentBoatIndex);
        Assert.Equal(3, Shown.level);
        Assert.True(Shown.gameObject.activeSelf);
        Assert.False(garage.boatList[0].gameObject.activeSelf);
        // Boat 1's bases are 19 speed and 11 handling; at level 3 the bars are expected to read 23
        // of 30 and 14 of 20.
        Assert.Equal(23f / 30, garage.maxSpeedSlot.fillAmount, 3);
        Assert.Equal(14f / 20, garage.handlingSlot.fillAmount, 3);
        // Boat 1 is locked on a fresh save, so the lock panel shows with a 5000-coin price and the
        // store item for that boat.
        Assert.True(Tween("lockpanel").isShow);
        Assert.Equal("5000", garage.unlockCoinCountText.text);
        Assert.Equal("boat1", garage.boatUnlockStoreItem.goodId);
        Assert.Equal("500", garage.boatColorUnlockCoinCount[1].text);
        Assert.False(garage.boatColorUnlock[0].gameObject.activeSelf);
        Assert.Equal(Color.white, Shown.GetComponentInChildren<MeshRenderer>().material.color);
        Assert.Equal(garage.enableColor, garage.nextBoatButtonImage.color);
        Assert.True(garage.daily.activeSelf);
    }

    [Fact]
    public void BrowsingSlidesWrapsSavesAndResetsTheCamera()
    {
        OpenGarage();
        int resets = 0;
        // CountResets stands in for the camera: it is registered for the ResetCamera notification,
        // and each delivery increments resets.
        CountResets camera = Add<CountResets>("Camera");
        camera.onReset = () => resets++;
        NotificationCenter.DefaultCenter.AddObserver(camera, "ResetCamera");
        // At the first boat the Previous button is disabled.
        Assert.False(garage.preBoatButton.enabled);
        garage.NextBoat();
        // One second lets the slide finish, so the new boat sits at local x 0 and the old one is
        // hidden.
        Engine.RunFor(1);
        Assert.Equal(1, garage.currentBoatIndex);
        Assert.Equal(0, Shown.XLocalPosition, 3);
        Assert.False(garage.boatList[0].gameObject.activeSelf);
        // The choice is saved at once under BoatIndex, and the switch sends exactly one camera
        // reset.
        Assert.Equal(1, PlayerPrefs.GetInt("BoatIndex"));
        Assert.Equal(1, resets);
        // From boat 1, two steps back reach 0 and then wrap to 3, the last boat, where the Next
        // button is disabled.
        garage.PreBoat();
        garage.PreBoat();
        Engine.RunFor(1);
        Assert.Equal(3, garage.currentBoatIndex);
        Assert.False(garage.nextBoatButton.enabled);
    }

    /// <summary>
    /// Its ResetCamera method is private and is reached only by name through the notification
    /// message.
    /// </summary>
    public class CountResets : MonoBehaviour { public System.Action onReset; void ResetCamera() { onReset(); } }

    [Fact]
    public void UnlockingWithCoinsOrTheStore()
    {
        // 6000 coins covers boat 1's 5000 price and leaves 1000, which is then too little for boat
        // 2.
        OpenGarage(6000);
        garage.NextBoat();
        garage.OnBoatUnlockClick(null);
        Assert.Equal(1000, Main.GetSingle().coin);
        // The unlock is held in the in-memory flags and also saved under the racerUnlock key with
        // the boat index appended.
        Assert.True(BoatUnlockPrices.GetInstance().boatUnlockFlag[1]);
        Assert.Equal(1, PlayerPrefs.GetInt(PlayPrefKeys.racerUnlock + 1));
        Assert.False(Tween("lockpanel").isShow);
        garage.NextBoat();
        garage.OnBoatUnlockClick(null);
        // The shortfall opens an info window; answering yes leaves for the Store scene, which
        // takes two frames to load.
        InfoWindowsCtrl info = Object.FindObjectOfType<InfoWindowsCtrl>();
        Assert.Equal("Not enough cash!\nDo you wanna buy some?", info.info.text);
        info.OnYes();
        Engine.Frames(2);
        Assert.Equal("Store", Application.loadedLevelName);
        // Reopening with no coins shows that NextBoat saved the browsed index 2 before the
        // purchase attempt.
        garage = OpenGarage(0);
        Assert.Equal(2, garage.currentBoatIndex);
        // A store purchase only files a bill request for the boat's good id; the boat stays locked
        // until BuySucceeded reports success, which is also expected to turn on ad removal.
        garage.boatUnlockStoreItem.OnBuy();
        Assert.Equal("boat2", ZallalinSDK.Instance().billRequests[0]);
        Assert.False(BoatUnlockPrices.GetInstance().boatUnlockFlag[2]);
        garage.boatUnlockStoreItem.BuySucceeded();
        Assert.True(BoatUnlockPrices.GetInstance().boatUnlockFlag[2]);
        Assert.True(ZallalinSDKManager.GetInstance().HasRemoveAds());
    }

    [Fact]
    public void UpgradingPaysRaisesTheLevelAndStopsAtFive()
    {
        // 5000 coins pays the first upgrade at 2000, leaving 3000 and raising boat 0 from level 1
        // to 2.
        OpenGarage(5000);
        garage.upgradeByCoins();
        Assert.Equal(3000, Main.GetSingle().coin);
        Assert.Equal(2, Shown.level);
        Assert.Equal(2, PlayerPrefs.GetInt(PlayPrefKeys.engineCurrentLevel + 0));
        // Boat 0's base speed of 18 reads 20 of 30 at level 2; the second level lamp turns on and
        // the third stays off.
        Assert.Equal(20f / 30, garage.maxSpeedSlot.fillAmount, 3);
        Assert.Equal(garage.levelct.onColor, garage.levelct.levelImages[1].color);
        Assert.Equal(garage.levelct.offColor, garage.levelct.levelImages[2].color);
        Assert.True(garage.upgradeSound.isPlaying);
        // With 100 coins the upgrade is refused through an info window and the level stays at 2.
        Main.GetSingle().coin = 100;
        garage.upgradeByCoins();
        Assert.NotNull(Object.FindObjectOfType<InfoWindowsCtrl>());
        Assert.Equal(2, Shown.level);
        // fullSuccess takes the boat straight to level 5.
        garage.fullSuccess();
        Assert.Equal(5, BoatUnlockPrices.GetInstance().getBoatLevel(0));
        // At level 5 another upgrade charges nothing even with 9000 coins, and the max background
        // tween is expected hidden.
        Main.GetSingle().coin = 9000;
        garage.upgradeByCoins();
        Assert.Equal(9000, Main.GetSingle().coin);
        Assert.False(Tween("maxbg").isShow);
    }

    [Fact]
    public void PaintingPicksBuysAndKeepsColoursPerBoat()
    {
        // 1000 coins: enough for colour 1 at 500, leaving 500.
        OpenGarage(1000);
        // Picking index 2 paints the child body blue and saves the index per boat, under
        // bodyColorCurrentIndex with the boat index appended.
        garage.OnColorIndex(garage.colorSelectIndexButton[2]);
        Renderer body = Shown.GetComponentInChildren<MeshRenderer>();
        Assert.Equal(Color.blue, body.material.color);
        Assert.Equal(2, PlayerPrefs.GetInt(PlayPrefKeys.bodyColorCurrentIndex + 0));
        // Colour 1's lock button opens the confirm panel; UnlockBtn pays, marks the colour
        // unlocked on this boat's painter, applies it, hides the lock and closes the panel.
        garage.colorLockButton(garage.boatColorUnlock[1]);
        Assert.True(garage.panelUnlockPaint.activeSelf);
        garage.UnlockBtn();
        Assert.Equal(500, Main.GetSingle().coin);
        Assert.True(Shown.boatPainter.GetBoatColorUnlock(1));
        Assert.Equal(Color.red, body.material.color);
        Assert.False(garage.boatColorUnlock[1].gameObject.activeSelf);
        Assert.False(garage.panelUnlockPaint.activeSelf);
        // noAD shows the shared no-ads text in an info window.
        garage.noAD();
        Assert.Equal(WatchAdToUnlockItem.noAdsAvailable, Object.FindObjectOfType<InfoWindowsCtrl>().info.text);
        // Colour unlocks are per boat, so boat 1 still has colour 1 locked; because boat 1 itself
        // is locked, picking a colour shows a warning and plays the click sound instead.
        garage.NextBoat();
        Assert.False(garage.boatList[1].boatPainter.GetBoatColorUnlock(1));
        garage.OnColorIndex(garage.colorSelectIndexButton[1]);
        Assert.Equal("Please unlock the jet ski!", Dialog.GetDialogWithoutCreate().warningText.text);
        Assert.True(garage.menuClickSound.isPlaying);
        // A frame later the coin-unlock button is scaled away from one and the dialog box is
        // hidden, and after 2.1 s the whole dialog object is off.
        Engine.Frame();
        Assert.NotEqual(Vector3.one, garage.boatCoinUnlock.transform.localScale);
        Assert.False(Dialog.GetDialogWithoutCreate().box.activeSelf);
        Engine.RunFor(2.1f);
        Assert.False(Dialog.GetDialogWithoutCreate().gameObject.activeSelf);
    }

    /// <summary>
    /// Each menu handler is invoked by name through reflection; two frames are enough for the scene
    /// load to complete.
    /// </summary>
    [Theory]
    [InlineData("OnPlay", "levelselect")]
    [InlineData("OnLevelSelect", "levelselect")]
    [InlineData("onFreeMode", "HighScore")]
    [InlineData("onSetting", "howtoplay")]
    [InlineData("GoBack", "gamecover")]
    public void LeavingLoadsTheNextScene(string handler, string scene)
    {
        OpenGarage();
        Menu(garage, handler);
        Engine.Frames(2);
        Assert.Equal(scene, Application.loadedLevelName);
    }

    [Fact]
    public void MenuSwitchesToAnUnlockedBoatAndGainCountAddsCoins()
    {
        // With no coins, boats 1 and 2 stay locked, so browsing to boat 2 and opening the menu
        // falls back to boat 0, the only unlocked one.
        OpenGarage(0);
        garage.NextBoat();
        garage.NextBoat();
        garage.onMenu();
        Assert.Equal(0, garage.currentBoatIndex);
        Assert.True(garage.panelMenu.activeSelf);
        // GainCount adds to the balance and shows the money animation, which is expected to hide
        // itself within 0.6 s.
        garage.GainCount(300);
        Assert.Equal(300, Main.GetSingle().coin);
        Assert.True(garage.animoney.activeSelf);
        Engine.RunFor(0.6f);
        Assert.False(garage.animoney.activeSelf);
    }

    [Fact]
    public void DailyBonusPaysOncePerDay()
    {
        OpenGarage(0);
        DailyBonusCtrl daily = garage.daily.GetComponent<DailyBonusCtrl>();
        // One frame so the bonus controller has started before TakeBonus is called.
        Engine.Frame();
        // The first take pays item 0's 300 coins, records the day and hides the panel; a second
        // take on the same day pays nothing.
        daily.TakeBonus(0);
        Assert.Equal(300, Main.GetSingle().coin);
        Assert.True(DailyBonusCtrl.IsGot());
        Assert.False(garage.daily.activeSelf);
        daily.TakeBonus(1);
        Assert.Equal(300, Main.GetSingle().coin);
        // Overwriting the stored day with an earlier one makes the bonus available again.
        PlayerPrefs.SetString(DailyBonusCtrl.dailyBonusDateKey, "2000-01-01");
        Assert.False(DailyBonusCtrl.IsGot());
    }

    [Fact]
    public void BoatDataRulesPersistAffordAndSuggestAfterLosses()
    {
        // Uses the store directly, with no scene; the cleared preferences leave only boat 0
        // unlocked.
        BoatUnlockPrices prices = BoatUnlockPrices.GetInstance();
        Assert.Equal(new[] { true, false, false, false }, prices.boatUnlockFlag);
        // The return value is the index of the next boat the balance can buy, or -1: 4999 is one
        // short of boat 1's 5000.
        Assert.Equal(-1, prices.HasEnouthCashToBuyNewBoat(4999));
        Assert.Equal(1, prices.HasEnouthCashToBuyNewBoat(5000));
        prices.UnlockBoat(1);
        // A level above five is stored; reloading is expected to cap it at 5 while keeping the
        // unlock.
        prices.setBoatLevel(1, 9);
        // With boat 1 owned, 20000 points to boat 2.
        Assert.Equal(2, prices.HasEnouthCashToBuyNewBoat(20000));
        prices.LoadBoatData();
        Assert.True(prices.boatUnlockFlag[1]);
        Assert.Equal(5, prices.getBoatLevel(1));
        // Every third recorded death returns true: here the third and the sixth of six calls.
        Assert.Equal(new[] { false, false, true, false, false, true }, new[] { prices.RecordDeath(), prices.RecordDeath(), prices.RecordDeath(), prices.RecordDeath(), prices.RecordDeath(), prices.RecordDeath() });
        // Once every boat is owned, the death that would be the sixth returns false even though it
        // is a multiple of three.
        for (int i = 2; i < 4; i++) prices.UnlockBoat(i);
        prices.deathCount = 5;
        Assert.False(prices.RecordDeath());
    }
}
