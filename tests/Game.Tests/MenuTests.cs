/*
 * Drives the menu screens through the GameTest helpers and checks loaded scene names, PlayerPrefs,
 * singletons and UI text. Each test builds components with Add, Obj and Txt, then advances time
 * with Engine.Frame, Frames, RunFor or RunUntil. Scene loads only show up in
 * Application.loadedLevelName after later frames, so each test advances before it asserts.
 * Singletons such as BgMusicControl, Loading, FadeEffect, Main and Dialog are reached through
 * static accessors across calls.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    [Theory]
    [InlineData("True")]
    [InlineData("False")]
    public void SplashLoadsTheCoverAndStartsTheMusicWhenItIsOn(string musicOn)
    {
        // The preference is stored as text, and only the exact string "True" is expected to leave
        // the music playing.
        PlayerPrefs.SetString("isMusicOn", musicOn);
        Add<SplashControl>("Splash");
        // Two frames give the splash time to request the cover scene and for the load to take
        // effect.
        Engine.Frames(2);
        Assert.Equal("gamecover", Application.loadedLevelName);
        Assert.Equal(musicOn == "True", BgMusicControl.GetInstance().music.isPlaying);
    }

    [Fact]
    public void EveryResourceLoadsAndInstantiates()
    {
        string root = System.IO.Path.Combine(Engine.DataPath, "Resources");
        // Each .json path is turned into the form Resources.Load takes: relative to Resources,
        // extension removed, forward slashes. For example, root\Ships\a.json becomes "Ships/a".
        foreach (string file in System.IO.Directory.GetFiles(root, "*.json", System.IO.SearchOption.AllDirectories))
            Assert.NotNull(Object.Instantiate(Resources.Load(System.IO.Path.ChangeExtension(System.IO.Path.GetRelativePath(root, file), null).Replace('\\', '/'))));
        // Also pins the layer named "Yatch" to index 8.
        Assert.Equal(8, LayerMask.NameToLayer("Yatch"));
    }

    [Fact]
    public void CoverButtonsActOnTheSecondTap()
    {
        GameCover cover = Add<GameCover>("Cover");
        cover.buttons = new[] { Add<TwoStateButton>("Garage"), Add<TwoStateButton>("Levels"), Add<TwoStateButton>("Store"), Add<TwoStateButton>("Help") };
        // A first tap only selects: Store (index 2) becomes selected. Tapping Help then clears it,
        // and no scene has loaded a frame later.
        cover.OnStore();
        Assert.True(cover.buttons[2].isSelected);
        cover.OnHelp();
        Assert.False(cover.buttons[2].isSelected);
        Engine.Frame();
        Assert.Equal("", Application.loadedLevelName);
        // The second tap on the already selected Help loads howtoplay.
        cover.OnHelp();
        Engine.Frame();
        Assert.Equal("howtoplay", Application.loadedLevelName);
        // On a fresh cover, the second Garage tap goes through the Loading overlay, which exists
        // at once but loads over several frames.
        cover = Add<GameCover>("Cover");
        cover.buttons = new[] { Add<TwoStateButton>("Garage") };
        cover.OnGarage();
        cover.OnGarage();
        Assert.NotNull(Loading.GetInstance());
        RunUntil(() => Application.loadedLevelName == "Garage");
        // Play acts on a single tap.
        cover.OnPlay();
        Engine.Frame();
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }

    [Theory]
    [InlineData("OnGarage", "Garage")]
    [InlineData("OnLevelSelect", "levelselect")]
    [InlineData("OnFreeMode", "FreeMode")]
    [InlineData("OnStore", "Store")]
    [InlineData("OnSetting", "Setting")]
    [InlineData("OnBack", "gamecover")]
    public void MainMenuButtonsLoadTheirScenes(string handler, string scene)
    {
        // Each row pairs a MainMenu handler name with the scene expected two frames later.
        Menu(Add<MainMenu>("MainMenu"), handler);
        Engine.Frames(2);
        Assert.Equal(scene, Application.loadedLevelName);
    }

    [Fact]
    public void LoadingOverlayFillsCompletesAndRemovesItself()
    {
        bool done = false;
        // With a callback, the overlay still reads 0% after 0.3 seconds.
        Loading.LoadScene("Garage", LoadingType.Async, () => done = true, 0.5f, true);
        Loading loading = Loading.GetInstance();
        Engine.RunFor(0.3f);
        Assert.Equal("0%", loading.percentText.text);
        RunUntil(() => Application.loadedLevelName == "Garage");
        // Unity's == treats destroyed objects as null, so this shows the overlay outlives the
        // scene change.
        Assert.True(loading != null);
        // Once the callback has run, the text is 100% and the fill is 1, and 0.2 seconds later the
        // overlay is destroyed.
        RunUntil(() => done, 2);
        Assert.Equal("100%", loading.percentText.text);
        Assert.Equal(1, loading.tip.fillAmount);
        Engine.RunFor(0.2f);
        Assert.True(loading == null);
        Loading.LoadScene("Store", LoadingType.Normal, null, 0.5f, true);
        // FinishImmediate removes the overlay within one frame.
        Loading.GetInstance().FinishImmediate();
        Engine.Frame();
        Assert.True(Loading.GetInstance() == null);
        // The two-argument call creates no overlay, and the scene is loaded after one frame.
        Loading.LoadScene("levelselect", LoadingType.Normal);
        Assert.True(Loading.GetInstance() == null);
        Engine.Frame();
        Assert.Equal("levelselect", Application.loadedLevelName);
    }

    [Fact]
    public void FadesSendTheirMessageChangeAndReturnScenes()
    {
        Receiver target = Add<Receiver>("Target");
        FadeEffect.DoFade(0.5f, target.gameObject, "Yes");
        FadeEffect fade = FadeEffect.single;
        // A second fade started while the first runs must not deliver its message, so only "Yes"
        // arrives.
        FadeEffect.DoFade(0.5f, target.gameObject, "No");
        Engine.RunFor(0.25f);
        // Halfway through a 0.5 second fade, the alpha is about 0.5 to one decimal place.
        Assert.Equal(0.5f, fade.fader.color.a, 1);
        Engine.RunFor(0.3f);
        Assert.Equal(new[] { "Yes" }, target.got);
        Engine.RunFor(0.6f);
        Assert.True(fade == null);
        // Garage is loaded first so that BackLastScene has a scene to return to after the fade
        // into Store.
        Application.LoadLevel("Garage");
        Engine.Frame();
        FadeEffect.DoChangeScene("Store");
        RunUntil(() => Application.loadedLevelName == "Store", 1);
        RunUntil(() => FadeEffect.single == null, 2);
        FadeEffect.BackLastScene();
        RunUntil(() => Application.loadedLevelName == "Garage", 1);
    }

    [Fact]
    public void SettingsTabsAndControlChoiceReachTheGame()
    {
        _Setting setting = Add<_Setting>("Setting");
        setting.panelMusic = Obj("Music"); setting.panelControl = Obj("Control"); setting.panelHowToHelp = Obj("Help");
        setting.btnMusic = Add<Toggle>("MusicTab"); setting.btnControl = Add<Toggle>("ControlTab"); setting.btnHowToHelp = Add<Toggle>("HelpTab");
        setting.buttonControl = Add<Toggle>("Buttons"); setting.tiltControl = Add<Toggle>("Tilt");
        setting.btnControl.isOn = true;
        // Ticking the Control tab and calling the handler shows only the control panel.
        setting.onButtonToggleValueChanged();
        Assert.True(setting.panelControl.activeSelf);
        Assert.False(setting.panelMusic.activeSelf);
        setting.tiltControl.isOn = true;
        // The tilt choice lands on the ControlItem singleton, and later in the test a level reads
        // it.
        setting.onToggelValueChanged();
        Assert.Equal(GameControlType.TiltControl, ControlItem.GetInstance().now_type);
        // An object named FWindow exists before onStore, and a StoreControl is found afterwards.
        Obj("FWindow");
        setting.onStore();
        Assert.NotNull(Object.FindObjectOfType<StoreControl>());
        setting.onBack();
        RunUntil(() => Application.loadedLevelName == "gamecover");
        GameRunCtrl game = StartLevel(1);
        // A horizontal axis of -0.7 gives a ctrldir of -1.
        Engine.SetAxis("Horizontal", -0.7f);
        Engine.Frame();
        Assert.Equal(-1, game.ship.ctrldir);
    }

    [Fact]
    public void CoinsAndSoundSettingsAreKeptAndHeard()
    {
        Main main = Main.GetSingle();
        GameCoins display = Add<GameCoins>("Coins");
        display.coinText = Txt("Text");
        main.coin = 100;
        // 100 + 50 gives 150, which is shown on screen, saved under "Coin" and played as
        // "GainCoin" with value 1 while sound is on.
        main.GainCoin(50);
        Assert.Equal("150", display.coinText.text);
        Assert.Equal(150, PlayerPrefs.GetInt("Coin"));
        Assert.Equal(new System.Collections.Generic.KeyValuePair<string, float>("GainCoin", 1), AudioController.Played[0]);
        // Paying 151 out of 150 is refused and leaves the balance unchanged. A balance equal to
        // the price counts as enough.
        Assert.False(main.PayCoins(151));
        Assert.Equal(150, main.coin);
        Assert.True(main.EnoughtCoin(150));
        main.isSoundOn = false;
        // With sound off, the "PayCoins" entry is recorded with value 0.
        Assert.True(main.PayCoins(100));
        Assert.Equal("50", display.coinText.text);
        Assert.Equal(new System.Collections.Generic.KeyValuePair<string, float>("PayCoins", 0), AudioController.Played[1]);
        // SaveSetting applies the music flag to BgMusicControl, and LoadSetting reads both flags
        // back as false.
        main.SaveSetting();
        Assert.True(BgMusicControl.GetInstance().music.isPlaying);
        main.isMusicOn = false;
        main.SaveSetting();
        Assert.False(BgMusicControl.GetInstance().music.isPlaying);
        main.LoadSetting();
        Assert.False(main.isMusicOn || main.isSoundOn);
    }

    [Fact]
    public void BackButtonOffersOtherGamesAndQuits()
    {
        Obj("FWindow");
        BackPressedControl back = Add<BackPressedControl>("Back");
        Engine.Frame();
        // A full Escape press and release plus two frames opens the quit dialog.
        Engine.KeyDown(KeyCode.Escape);
        Engine.KeyUp(KeyCode.Escape);
        Engine.Frames(2);
        Dialog dialog = Dialog.GetDialogWithoutCreate();
        Assert.True(dialog.inShowing);
        Assert.Equal("Try some of our other games?", dialog.contentText.text);
        // OnMoreGames raises the manager's shown count to 1, and a second Escape closes the
        // dialog.
        dialog.OnMoreGames();
        Assert.Equal(1, VascoGames.Common.Singleton<VascoGames.MoreGames.MoreGamesManager>.GetInstance().shownCount);
        Engine.KeyDown(KeyCode.Escape);
        Engine.KeyUp(KeyCode.Escape);
        Engine.Frames(2);
        Assert.False(dialog.inShowing);
        back.Show();
        // Reopening with Show and confirming with OnOk requests quit.
        dialog.OnOk();
        Assert.True(Engine.QuitRequested);
        ExitGame exit = Add<ExitGame>("Exit");
        // ShowMoreGame destroys the ExitGame within a frame and raises the count to 2.
        exit.ShowMoreGame();
        Engine.Frame();
        Assert.True(exit == null);
        Assert.Equal(2, VascoGames.Common.Singleton<VascoGames.MoreGames.MoreGamesManager>.GetInstance().shownCount);
        // The flag is reset so the quit from Yes is seen on its own.
        Engine.QuitRequested = false;
        exit = Add<ExitGame>("Exit");
        exit.Yes();
        Assert.True(Engine.QuitRequested);
        // No removes the ExitGame after one frame.
        exit.No();
        Engine.Frame();
        Assert.True(exit == null);
    }
}
