/*
 * Checks the modal dialogs, the store and the reward UI. Dialogs are created through static
 * AddInfo or ShowStore calls that attach them under the object named FWindow. Answers are sent
 * back to the target object, whose Receiver records them in got in arrival order. A purchase first
 * only sends a billing request; coins, ad removal and panel changes follow from BuySucceeded.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DialogStoreTests : GameTest
{
    [Fact]
    public void InfoDialogShowsOneAtATimeAndSendsItsAnswers()
    {
        GameObject window = Obj("FWindow");
        Receiver target = Add<Receiver>("Target");
        InfoWindowsCtrl.AddInfo(target.gameObject, "first", "Yes");
        InfoWindowsCtrl.AddInfo(target.gameObject, "Sure?", "Yes", false, "No");
        // Two requests in one frame leave a single window showing the later text, and its
        // two-answer layout hides ok and shows yes.
        Engine.Frame();
        InfoWindowsCtrl info = Object.FindObjectOfType<InfoWindowsCtrl>();
        Assert.Single(Object.FindObjectsOfType<InfoWindowsCtrl>());
        Assert.Equal(window.transform, info.transform.parent);
        Assert.Equal("Sure?", info.info.text);
        Assert.Equal(Vector3.zero, info.ok.transform.localScale);
        Assert.Equal(Vector3.one, info.yes.transform.localScale);
        info.OnNo();
        Engine.Frame();
        // OnNo sends "No" to the target, and the window is gone after a frame.
        Assert.True(info == null);
        InfoWindowsCtrl.AddInfo(target.gameObject, "tip", "Yes", true);
        info = Object.FindObjectOfType<InfoWindowsCtrl>();
        // Passing true gives the one-button form: ok shown, no hidden.
        Assert.Equal(Vector3.one, info.ok.transform.localScale);
        Assert.Equal(Vector3.zero, info.no.transform.localScale);
        info.OnYes();
        Assert.Equal(new[] { "No", "Yes" }, target.got);
    }

    [Fact]
    public void WatchAdDialogBuysOrSaysNoAdIsReady()
    {
        Obj("FWindow");
        Receiver target = Add<Receiver>("Target");
        WatchAdToUnlockItem.AddInfo(target.gameObject, "Unlock?", "500", "Buy", "Watch");
        WatchAdToUnlockItem offer = Object.FindObjectOfType<WatchAdToUnlockItem>();
        Assert.Equal("500", offer.itembuyText.text);
        Engine.Frames(2);
        // After two frames with no ad ready, the button shows the noad sprite.
        Assert.Equal(offer.noad, offer.buttonimage.sprite);
        offer.OnWatchAd();
        // Watching with no ad opens an info dialog with the noAdsAvailable text and sends the
        // target nothing.
        Assert.Equal(WatchAdToUnlockItem.noAdsAvailable, Object.FindObjectOfType<InfoWindowsCtrl>().info.text);
        Assert.Empty(target.got);
        offer.OnBuy();
        Assert.Equal(new[] { "Buy" }, target.got);
        WatchAdToUnlockItem.AddInfo(target.gameObject, "Unlock?", "500", "Buy", "Watch");
        offer = Object.FindObjectOfType<WatchAdToUnlockItem>();
        // A completed video sends "Watch", and the offer closes on the next frame.
        offer.OnUnityVideoAdCompleted();
        Engine.Frame();
        Assert.Equal(new[] { "Buy", "Watch" }, target.got);
        Assert.True(offer == null);
    }

    [Fact]
    public void StoreAndSpecialOfferPayOnlyWhenBillingSucceeds()
    {
        GameRunCtrl game = StartLevel(2);
        GameCoins display = Add<GameCoins>("Coins");
        display.coinText = Txt("Text");
        display.addCoinButton = Obj("AddCoin");
        GameCoins.HideAllAddCoinButton();
        bool closed = false;
        StoreControl.ShowStore(() => closed = true);
        StoreControl store = Object.FindObjectOfType<StoreControl>();
        Assert.Equal("FWindow", store.transform.parent.name);
        SpecialOfferButton product = store.GetComponentsInChildren<SpecialOfferButton>()[0];
        int coins = Main.GetSingle().coin;
        product.ClickBuy();
        Assert.Equal(product.key, ZallalinSDK.Instance().billRequests[0]);
        // ClickBuy only records the product key as a bill request; coins change once BuySucceeded
        // adds AddCoin.
        Assert.Equal(coins, Main.GetSingle().coin);
        product.BuySucceeded();
        Assert.Equal(coins + product.AddCoin, Main.GetSingle().coin);
        store.CloseStore();
        // Closing calls the callback passed to ShowStore and brings back the add-coin button
        // hidden earlier.
        Assert.True(closed && display.addCoinButton.activeSelf);
        game.ShowPause();
        Engine.RunFor(0.5f);
        Assert.Equal(Vector3.one, game.pause.pasuseSpecialOffer.transform.localScale);
        Assert.True(game.pause.dock.gameObject.activeSelf);
        game.pause.pasuseSpecialOffer.GetComponentInChildren<SpecialOfferButton>().BuySucceeded();
        Assert.False(Tween("SpecialPanel").isShow);
        Assert.True(ZallalinSDKManager.GetInstance().HasRemoveAds());
        game.pause.dock.gameObject.SetActive(false);
        game.pause.dock.Show();
        // With ads removed, dock Show leaves the dock inactive.
        Assert.False(game.pause.dock.gameObject.activeSelf);
    }

    [Fact]
    public void MenusAreLaidOutForTheRemoveAdsState()
    {
        GameUImenuAdjust menu = Add<GameUImenuAdjust>("Menu");
        menu.adjustType = AjustType.Horizontal;
        menu.removeAdsRectTransform = Obj("RemoveAds");
        menu.buttonList = new[] { Add<GameUImenuAdjustElement>("A"), Add<GameUImenuAdjustElement>("B"), Add<GameUImenuAdjustElement>("C") };
        menu.buttonList[0].size = new Vector3(100, 50, 0);
        menu.buttonList[1].size = new Vector3(80, 50, 0);
        menu.buttonList[2].size = new Vector3(80, 50, 0);
        menu.normalStartPosition = new Vector3(0, 10, 0);
        menu.normalStateInterval = new Vector3(-10, 0, 0);
        menu.hasRemoveAdsStartPosition = new Vector3(50, 0, 0);
        menu.hasRemoveAdsStateInterval = new Vector3(20, 0, 0);
        Engine.Frame();
        Assert.Equal(new Vector3(-100, 10, 0), menu.buttonList[1].transform.localPosition);
        // Centres are spaced by half of each width plus the interval, in the interval's direction:
        // B at 0 − (50 + 40) − 10 = −100, and C at −100 − (40 + 40) − 10 = −190.
        Assert.Equal(new Vector3(-190, 10, 0), menu.buttonList[2].transform.localPosition);
        Assert.True(menu.removeAdsRectTransform.activeSelf);
        Add<SpecialOfferButton>("Offer").removeAd = true;
        Object.FindObjectOfType<SpecialOfferButton>().BuySucceeded();
        Assert.False(menu.removeAdsRectTransform.activeSelf);
        // Buying the remove-ads offer hides its button and lays out again from (50, 0, 0) with
        // interval 20, putting B at 50 + (50 + 40) + 20 = 160. Interstitials are closed as well.
        Assert.Equal(new Vector3(160, 0, 0), menu.buttonList[1].transform.localPosition);
        Assert.True(ZallalinSDK.Instance().interstitialsClosed);
    }

    [Fact]
    public void CoinRewardsAddCoinsAndCountUp()
    {
        RewardResponses reward = Add<RewardResponses>("Reward");
        reward.gameObject.AddComponent<AudioSource>();
        reward.DesiredMoney = new[] { Txt("Money", null, "200"), Txt("Award", null, "1000") };
        reward.TargetText = Txt("Target", null, "0");
        Main.GetSingle().coin = 0;
        reward.CoinReward(100);
        Assert.Equal(100, Main.GetSingle().coin);
        Main.GetSingle().nowlevelIsAwardLevel = true;
        TimeManager.scale = 0;
        reward.CoinRewardWithAnim();
        Assert.Equal(1300, Main.GetSingle().coin);
        // On an award level both texts, 200 and 1000, are added at once, taking coins from 100 to
        // 1300, and the time scale is lifted to 1 for the count.
        Assert.Equal(1, TimeManager.scale);
        Engine.RunFor(0.5f);
        int halfway = int.Parse(reward.TargetText.text);
        Assert.InRange(halfway, 300, 700);
        Engine.RunFor(0.6f);
        Assert.Equal(0, TimeManager.scale);
        Assert.False(reward.gameObject.activeSelf);
        // When the count ends, the previous time scale of 0 is restored, the panel hides and the
        // text holds the full 1200.
        Assert.Equal("1200", reward.TargetText.text);
    }

    [Fact]
    public void TipsShowInTheTipPanelOrAModalDialogThatReEnablesTheButtons()
    {
        MenuTipInfo tip = Add<MenuTipInfo>("Tip");
        tip.infoTextMesh = Txt("Text");
        tip.infoTween = tip.gameObject.AddComponent<UITween>();
        tip.ShowTip("Hello");
        Assert.Equal("Hello", tip.infoTextMesh.text);
        Assert.True(tip.infoTween.isShow);
        GameObject lose = Obj("Lose");
        lose.SetActive(false);
        pausemenu menu = lose.AddComponent<pausemenu>();
        menu.levelButtons.Add(Add<Button>("Retry"));
        BoatUnlockPrices.GetInstance().deathCount = 2;
        menu.CheckIfShowEnouthCashToBuyNewBoat();
        // With deathCount 2 the buttons are disabled at once; about 2 seconds later a Dialog
        // appears whose OnOk enables them again.
        Assert.False(menu.levelButtons[0].enabled);
        Engine.RunFor(2.1f);
        Dialog.GetDialogWithoutCreate().OnOk();
        Assert.True(menu.levelButtons[0].enabled);
        menu.tipInfo = tip;
        BoatUnlockPrices.GetInstance().deathCount = 2;
        menu.CheckIfShowEnouthCashToBuyNewBoat();
        Engine.RunFor(2.1f);
        // Once tipInfo is set, the same message goes to the tip panel instead of a dialog.
        Assert.Equal("You'd better buy a new jet ski to try again.", tip.infoTextMesh.text);
    }
}
