/*
 * Plays levels end to end through StartLevel, driving the boat with simulated keys, axes and
 * button handlers or by moving it onto rings, pickups and the finish. The tests check the
 * countdown hold, ring reveal and grading, win and lose flows with their coins and saved progress,
 * pausing, scene changes through the loading overlay, and the skip rules.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelPlayTests : GameTest
{
    [Fact]
    public void StartLoadsTrackShowsFirstRingAndHoldsBoatThroughCountdown()
    {
        // Without waiting, the countdown can be observed: the boat is held kinematic and the timer
        // stays at the level's full time until controls enable.
        GameRunCtrl game = StartLevel(2, false);
        Assert.Equal("InGame", Application.loadedLevelName);
        Assert.Equal(4, game.buoyCircles.Count);
        // Rings keep their sibling order; the first starts at full scale, while later ones start
        // at zero scale until revealed.
        Assert.True(game.buoyCircles[0].transform.GetSiblingIndex() < game.buoyCircles[1].transform.GetSiblingIndex());
        Assert.Equal(Vector3.one, game.buoyCircles[0].transform.localScale);
        Assert.Equal(Vector3.zero, game.buoyCircles[2].transform.localScale);
        Engine.RunFor(1);
        Assert.Equal(LevelTimeManager.GetInstance().GetGameTime(2), game.gameTime);
        Assert.True(game.ship.GetComponent<Rigidbody>().isKinematic);
        Assert.False(game.controlButtonEnableFlag);
        RunUntil(() => game.controlButtonEnableFlag);
        // Two frames after controls enable, physics takes over and the clock starts running down.
        Engine.Frames(2);
        Assert.False(game.ship.GetComponent<Rigidbody>().isKinematic);
        Assert.True(game.gameTime < LevelTimeManager.GetInstance().GetGameTime(2));
    }

    [Fact]
    public void ALevelWithATutorialCountsDownOnlyAfterThePlayerClosesIt()
    {
        // Level 1 shows a tutorial; four seconds with it open leave get-ready off and the timer
        // untouched.
        GameRunCtrl game = StartLevel(1, false);
        Engine.RunFor(4);
        GameObject panel = Tutorial.GetInstance().tutorialPanels[0];
        Assert.True(panel.activeSelf);
        Assert.False(game.getReady.inGetReady);
        Assert.Equal(LevelTimeManager.GetInstance().GetGameTime(1), game.gameTime);
        Tutorial.GetInstance().CloseTutorial();
        Assert.False(panel.activeSelf);
        Assert.True(game.getReady.inGetReady);
    }

    [Fact]
    public void KeysButtonsAndTiltDriveTheBoat()
    {
        GameRunCtrl game = StartLevel(1);
        // Holding W and LeftArrow for a second gives throttle 1 and steering -1, moving the boat
        // toward +z and -x.
        Engine.KeyDown(KeyCode.W);
        Engine.KeyDown(KeyCode.LeftArrow);
        Engine.RunFor(1);
        Assert.Equal(1, game.ship.motodir);
        Assert.Equal(-1, game.ship.ctrldir);
        Assert.True(game.ship.transform.position.z > 1 && game.ship.transform.position.x < 0);
        Engine.KeyUp(KeyCode.LeftArrow);
        // Releasing the arrow zeroes steering, and J engages the brake.
        Engine.KeyDown(KeyCode.J);
        Engine.Frame();
        Assert.Equal(0, game.ship.ctrldir);
        Assert.True(game.ship.onBrakeState);
        // While controls are disabled the right-button press leaves steering at 0; one frame after
        // enabling, steering reads 1.
        game.ToggleControlButtonEnable(false);
        game.OnRightDown();
        Assert.Equal(0, game.ship.ctrldir);
        game.ToggleControlButtonEnable(true);
        Engine.Frame();
        Assert.Equal(1, game.ship.ctrldir);
        // Control type 1 reads the tilt axis, and an axis value of 0.3 comes out as steering 0.6,
        // twice the input.
        PlayerPrefs.SetInt("CtrlType", 1);
        Engine.SetAxis("Horizontal", 0.3f);
        Engine.Frame();
        Assert.Equal(0.6f, game.ship.ctrldir, 3);
        game.ChangeView();
        Assert.Equal("Bow", game.ship.shipCamera.cameraName);
    }

    [Fact]
    public void PassingAndMissingRingsRevealTheNextAndTurnThePointerToTheFinish()
    {
        GameRunCtrl game = StartLevel(1);
        CircleControl[] rings = game.buoyCircles.ToArray();
        // Passing ring 0 reveals ring 1 within half a second and lights the first star, while the
        // second stays dark.
        PlaceBoat(game, rings[0].transform.position);
        RunUntil(() => rings[0].hasCrossTrigger);
        Engine.RunFor(0.5f);
        Assert.Equal(Vector3.one, rings[1].transform.localScale);
        Assert.Equal("star_light", game.circleStars[0].sprite.name);
        Assert.Equal("star_dark", game.circleStars[1].sprite.name);
        // Placed 4 units to the side, the boat misses ring 1, which is flagged as missed and not
        // crossed.
        PlaceBoat(game, rings[1].transform.position + Vector3.right * 4);
        RunUntil(() => rings[1].missTriggerFlag);
        Assert.False(rings[1].hasCrossTrigger);
        // After ring 2 the boat's pointer targets the finish trigger, and the cross count is 2
        // because ring 1 was missed.
        PlaceBoat(game, rings[2].transform.position);
        RunUntil(() => rings[2].hasCrossTrigger);
        Assert.Equal(CircleEndTrigger.GetSingle().transform, game.ship.boatLookPark.look);
        Assert.Equal(2, game.GetCirclesCrossCount());
    }

    [Fact]
    public void WinningShowsWinMenuPaysCoinsAndSavesProgress()
    {
        GameRunCtrl game = StartLevel(1);
        Main.GetSingle().coin = 6000;
        // Crossing every ring in order and then the finish trigger sets the finish flag.
        foreach (CircleControl ring in game.buoyCircles.ToArray()) { PlaceBoat(game, ring.transform.position); RunUntil(() => ring.hasCrossTrigger); }
        PlaceBoat(game, CircleEndTrigger.GetSingle().transform.position);
        RunUntil(() => CircleEndTrigger.GetSingle().racingTrackFinish);
        // The black mask shows and shrinks to zero scale within 0.7 s while the win sound plays;
        // iswin follows within 1.1 s and isWinning within 3.1 s.
        Assert.True(Tween("BlackMask").isShow);
        Engine.RunFor(0.7f);
        Assert.Equal(Vector3.zero, Tween("BlackMask").transform.localScale);
        Assert.True(CircleEndTrigger.GetSingle().winSound.isPlaying);
        Assert.False(game.iswin);
        RunUntil(() => game.iswin, 1.1f);
        RunUntil(() => game.isWinning, 3.1f);
        WinMenu win = game.winMenu;
        // The award is three times the level's win coins plus 5 per second left, truncated: for
        // example, 100 win coins and 12.5 s left give 300 + 62 = 362.
        Assert.Equal(3 * LevelTimeManager.GetInstance().GetGameWinGoldCoin(1) + (int)(win.timeLeftCount * 5), win.awardCoinCount);
        Assert.Equal(6000 + win.awardCoinCount, Main.GetSingle().coin);
        // The new balance is saved under Coin, level 1 gets 3 stars and level 2 is unlocked with
        // 0.
        Assert.Equal(Main.GetSingle().coin, PlayerPrefs.GetInt("Coin"));
        Assert.Equal(3, PlayerPrefs.GetInt("Level1"));
        Assert.Equal(0, PlayerPrefs.GetInt("Level2"));
        // Level buttons stay disabled until the affordability dialog is confirmed; the dialog
        // appears because the balance now covers the next boat.
        Assert.False(win.levelButtons[0].enabled);
        Engine.RunFor(2.5f);
        // After 2.5 s the third star is at full scale and the first win tween is hidden.
        Assert.Equal(Vector3.one, win.starsRectTransform[2].localScale);
        Assert.Equal("You have enough cash to buy Sea Dart now.", Dialog.GetDialogWithoutCreate().contentText.text);
        Assert.False(Tween("WinMenu1").isShow);
        Dialog.GetDialogWithoutCreate().OnOk();
        Assert.True(win.levelButtons[0].enabled);
    }

    [Fact]
    public void RunningOutOfTimeStopsTheBoatAndOpensTheLoseMenu()
    {
        GameRunCtrl game = StartLevel(1);
        // Two earlier deaths make this loss the third, which is expected to bring up the
        // buy-a-boat suggestion.
        BoatUnlockPrices.GetInstance().deathCount = 2;
        Engine.KeyDown(KeyCode.UpArrow);
        // Five frames use up the 0.05 s left; after that the held throttle key no longer drives
        // the boat.
        game.gameTime = 0.05f;
        Engine.Frames(5);
        Assert.True(game.isLose);
        Assert.Equal(0, game.ship.motodir);
        // The lose menu is expected within losekeepTime plus a small margin, with time scale 0 and
        // the game-over sound playing.
        RunUntil(() => game.lose.menuStateInShowState, game.losekeepTime + 0.1f);
        Assert.Equal(0, TimeManager.scale);
        Assert.True(game.gameOverSound.isPlaying);
        Engine.RunFor(2.1f);
        Assert.Equal("You'd better buy a new jet ski to try again.", Dialog.GetDialogWithoutCreate().contentText.text);
    }

    [Fact]
    public void ReachingTheFinishCancelsALoss()
    {
        GameRunCtrl game = StartLevel(1);
        // A loss flag that is set while the finish has been reached is cleared on the next frame.
        game.isLose = true;
        CircleEndTrigger.GetSingle().racingTrackFinish = true;
        Engine.Frame();
        Assert.False(game.isLose);
    }

    [Fact]
    public void PauseFreezesTimeAndResumeCountsDownAgain()
    {
        GameRunCtrl game = StartLevel(2, false);
        // Pause is refused during the countdown and accepted once controls are enabled.
        game.ShowPause();
        Assert.False(game.ispause);
        RunUntil(() => game.controlButtonEnableFlag);
        Engine.Frame();
        PlaceBoat(game, Vector3.zero);
        game.ShowPause();
        Assert.True(game.pause.menuStateInShowState);
        Assert.Equal(0, TimeManager.scale);
        // Resuming restores time scale 1 and restarts get-ready with controls off, so the boat
        // placed with forward speed stays put for two seconds.
        game.HidePause();
        Assert.Equal(1, TimeManager.scale);
        Assert.True(game.getReady.inGetReady);
        Assert.False(game.controlButtonEnableFlag);
        Vector3 at = game.ship.transform.position;
        Engine.RunFor(2);
        Assert.Equal(at, game.ship.transform.position);
        // Once the level is won, pause is refused.
        game.iswin = true;
        game.ShowPause();
        Assert.False(game.ispause);
    }

    [Theory]
    [InlineData("ResetLevel", "InGame")]
    [InlineData("LevelSelect", "levelselect")]
    [InlineData("OnGarage", "Garage")]
    [InlineData("GoMain", "gamecover")]
    [InlineData("skipnextlevel", "InGame")]
    [InlineData("NextLevel", "Garage")]
    public void LeavingOrRetryingLoadsTheSceneThroughTheLoadingOverlay(string handler, string scene)
    {
        GameRunCtrl game = StartLevel(1);
        UnityEngine.UI.Button next = Add<UnityEngine.UI.Button>("Next");
        // NextLevel takes the pressed button and disables it; the other handlers are reached by
        // name and leave the test's button enabled.
        if (handler == "NextLevel") game.NextLevel(next); else Menu(game, handler);
        Assert.Equal(handler != "NextLevel", next.enabled);
        Assert.NotNull(Loading.GetInstance());
        // game == null uses Unity's equality for destroyed objects, so this waits until the old
        // level is gone and the target scene has loaded.
        RunUntil(() => game == null && Application.loadedLevelName == scene);
        // Only skipping moves to level 2 and unlocks it with 0 stars; every other handler keeps
        // level 1 and leaves the Level2 key unset, which reads as -1.
        Assert.Equal(handler == "skipnextlevel" ? 2 : 1, Main.GetSingle().nowlevel);
        Assert.Equal(handler == "skipnextlevel" ? 0 : -1, PlayerPrefs.GetInt("Level2", -1));
    }

    [Fact]
    public void CashPickupsOnAwardLevelsPayOnceAndCount()
    {
        // Level 3 is an award level with two cash pickups and a 0 of 2 counter.
        GameRunCtrl game = StartLevel(3);
        Assert.Equal(2, game.moneys.Count);
        Assert.Equal("0/2", game.AwardCash.text);
        int coins = Main.GetSingle().coin;
        GameObject money = game.moneys[0];
        // The boat approaches at speed 5 rather than the default 15; one pickup adds 1500 coins,
        // advances the counter and hides the pickup.
        PlaceBoat(game, money.transform.position, 5);
        RunUntil(() => game.trigerStarNums == 1);
        Engine.RunFor(1);
        Assert.Equal(coins + 1500, Main.GetSingle().coin);
        Assert.Equal("1/2", game.AwardCash.text);
        Assert.Equal(LevelTimeManager.GetInstance().eatCashAward, game.eatMoneyTotal);
        Assert.False(money.activeSelf);
        Menu(game, "skipnextlevel");
        // After skipping, the loop waits for the new level's controller; level 4 is not an award
        // level and its tip stays hidden.
        RunUntil(() => game == null && GameRunCtrl.GetSingle() != null && GameRunCtrl.GetSingle().levelTimeManager != null);
        Assert.False(Main.GetSingle().nowlevelIsAwardLevel || GameRunCtrl.GetSingle().awardleveltip.activeSelf);
    }

    [Fact]
    public void FlyItemsPayOnceInLevelMode()
    {
        GameRunCtrl game = StartLevel(2);
        FlyItem item = Object.FindObjectOfType<FlyItem>();
        // The boat drives into the item and far away again, twice; only the first entry pays, at
        // the first-trigger amount.
        for (int pass = 0; pass < 2; pass++)
        {
            game.ship.transform.position = item.transform.position;
            Engine.Frames(2);
            game.ship.transform.position = Vector3.one * 500;
            Engine.Frames(2);
        }
        Assert.Equal(1, game.flyItemTriggerCount);
        Assert.Equal(LevelTimeManager.GetInstance().flyItemFirstTriggerAwardCoinCount, game.flyItemTotalAward);
    }

    [Fact]
    public void GradeRoundingButtonsAndSkipRules()
    {
        GameRunCtrl game = StartLevel(1);
        // On this four-ring level the grade equals the crossed count for 0 to 3, and it is 0 when
        // the ring list is empty.
        Assert.Equal(new[] { 0, 1, 2, 3 }, new[] { 0, 1, 2, 3 }.Select(n => game.GetCircleGrade(n)));
        game.buoyCircles.Clear();
        Assert.Equal(0, game.GetCircleGrade(0));
        // 1.67 rounds up to 2 and 1.4 rounds down to 1.
        Assert.Equal(2, game.RoundHalfUpToInt(1.67f));
        Assert.Equal(1, game.RoundHalfUpToInt(1.4f));
        // Releasing left after pressing right does not cancel the right steer.
        game.OnRightDown();
        game.OnLeftUp();
        Assert.Equal(1, game.ship.ctrldir);
        // Skip is offered while level 2 is still locked, and not once its key exists or at level
        // 20.
        Assert.True(game.IsShowSkipButon());
        PlayerPrefs.SetInt("Level2", 0);
        Assert.False(game.IsShowSkipButon());
        Main.GetSingle().nowlevel = 20;
        Assert.False(game.IsShowSkipButon());
    }
}
