/*
 * Checks the level-select screen by building it by hand: twenty LevelItems under a
 * LevelSelectCtrl, the normal and free mode tabs, and the free-mode lock panel. Saved stars decide
 * what the list shows and unlocks. Taps on items select and then start levels, and free mode
 * unlocks with stars or coins before showing the saved high scores.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelSelectTests : GameTest
{
    /// <summary>
    /// OpenLevelSelect sets these three and replaces them on every reopen after a scene change.
    /// </summary>
    LevelSelectCtrl select;
    modeSelectContral modes;
    LockFreePanel lockPanel;

    /// <summary>The levelselect scene as the host builds it: 20 LevelItems under LevelSelectCtrl, the mode tabs and the free-mode panels.</summary>
    void OpenLevelSelect()
    {
        Obj("FWindow");
        GameObject list = Obj("Levels");
        for (int i = 0; i < 20; i++)
        {
            // Items are children of the list object so LevelSelectCtrl, added to that object last,
            // finds all twenty; index i shows level i + 1.
            LevelItem item = Add<LevelItem>("Level" + i, list.transform);
            item.levelNumFormatHead = "Level";
            // With no digit images, the level number shows through the text label.
            item.levelNumImage = new Image[0];
            item.lockLevel = Add<Image>("Lock", item.transform);
            item.levelnumText = Txt("Number", item.transform);
            item.star1 = Add<Image>("Star", Obj("S1", item.transform).transform);
            item.star2 = Add<Image>("Star", Obj("S2", item.transform).transform);
            item.star3 = Add<Image>("Star", Obj("S3", item.transform).transform);
            item.levelbg = Add<Image>("Highlight", item.transform);
            item.levelbg.gameObject.SetActive(false);
            item.levelroadbg = Add<Image>("Road", item.transform);
            item.front = Add<Image>("Front", item.transform);
            // Placeholder sprites named light, dark and award let the tests tell by name which
            // sprite was assigned.
            item.lightStartSprite = Sprite.Placeholder("light");
            item.darkStarSprite = Sprite.Placeholder("dark");
            item.awardLeveSprite = Sprite.Placeholder("award");
        }
        modes = Add<modeSelectContral>("Modes");
        modes.normalModeBtn = Add<Toggle>("NormalTab");
        modes.freeModeBtn = Add<Toggle>("FreeTab");
        modes.normalPanel = Obj("NormalPanel");
        modes.freePanel = Obj("FreePanel");
        modes.freePanel.AddComponent<HighScore>();
        // The free panel starts hidden; only an unlocked free mode should show it.
        modes.freePanel.SetActive(false);
        Obj("UnlockPanel").AddComponent<UITween>().tweenName = "unlockPanel";
        lockPanel = Add<LockFreePanel>("LockPanel");
        lockPanel.needMoney = Txt("NeedMoney");
        lockPanel.needStar = Txt("NeedStar");
        lockPanel.freeModePanel = modes.freePanel;
        lockPanel.modectrl = modes;
        // Added after the items and mode tabs so its first frame sees them.
        select = list.AddComponent<LevelSelectCtrl>();
        select.modeselect = modes;
        Engine.Frame();
    }

    [Fact]
    public void TheListShowsNumbersStarsLocksAndAwardLevels()
    {
        // Saved stars: level 1 has 3, level 2 has 1, level 3 has 0 and level 5 has 2; level 4 has
        // no key.
        PlayerPrefs.SetInt("Level1", 3);
        PlayerPrefs.SetInt("Level2", 1);
        PlayerPrefs.SetInt("Level3", 0);
        PlayerPrefs.SetInt("Level5", 2);
        OpenLevelSelect();
        LevelItem[] items = select.leveItems;
        Assert.Equal("1", items[0].levelnumText.text);
        Assert.Equal(new[] { "light", "light", "light" }, new[] { items[0].star1.sprite.name, items[0].star2.sprite.name, items[0].star3.sprite.name });
        Assert.Equal("dark", items[1].star2.sprite.name);
        // A saved key unlocks a level even at 0 stars, so levels 3 and 5 are open while level 4 is
        // locked.
        Assert.False(items[2].lockFlag);
        Assert.True(items[3].lockFlag);
        Assert.False(items[4].lockFlag);
        // Levels 3 and 8 carry the award-level sprite; level 4 has none.
        Assert.Equal("award", items[2].front.sprite.name);
        Assert.Equal("award", items[7].front.sprite.name);
        Assert.Null(items[3].front.sprite);
        // The total of 4 is 3 + 1 + 0 from levels 1 to 3; the 2 saved for level 5 are not counted.
        Assert.Equal(4, Main.GetSingle().nowStarCount);
        Assert.True(items[0].levelbg.gameObject.activeSelf);
    }

    [Fact]
    public void FirstTapHighlightsSecondTapStartsTheLevel()
    {
        // Saving level 19 unlocks level 20.
        PlayerPrefs.SetInt("Level19", 1);
        OpenLevelSelect();
        // Tapping locked level 6 leaves the chosen level at 1.
        select.OnLevel(select.leveItems[5]);
        Assert.Equal(1, Main.GetSingle().nowlevel);
        // The first tap only moves the highlight and loads nothing; a second tap on the same item
        // sets level 20 and loads InGame.
        select.OnLevel(select.leveItems[19]);
        Assert.True(select.leveItems[19].levelbg.gameObject.activeSelf);
        Assert.False(select.leveItems[0].levelbg.gameObject.activeSelf);
        Assert.True(Loading.GetInstance() == null);
        select.OnLevel(select.leveItems[19]);
        Assert.Equal(20, Main.GetSingle().nowlevel);
        RunUntil(() => Application.loadedLevelName == "InGame");
        OpenLevelSelect();
        // In free mode goLevel loads the Level100 scene instead.
        modes.isSelectMode = "freemode";
        select.goLevel();
        RunUntil(() => Application.loadedLevelName == "Level100");
        OpenLevelSelect();
        select.BackGarage();
        Engine.Frame();
        Assert.Equal("Garage", Application.loadedLevelName);
    }

    [Fact]
    public void FreeModeUnlocksWithStarsOrCoins()
    {
        OpenLevelSelect();
        // Choosing the free tab while free mode is locked shows the unlock panel rather than the
        // free panel; after 0.6 s the panel asks for 15 stars (0 held) or 50000 coins.
        modes.freeModeBtn.isOn = true;
        modes.changeModePanel();
        Assert.True(Tween("unlockPanel").isShow);
        Assert.False(modes.freePanel.activeSelf);
        Engine.RunFor(0.6f);
        Assert.Equal("0/15", lockPanel.needStar.text);
        Assert.Equal("50000", lockPanel.needMoney.text);
        // With 0 stars the star unlock saves nothing.
        lockPanel.unlockStarFreeMode();
        Assert.Equal(0, PlayerPrefs.GetInt("FreeMode"));
        // With 100 coins the money unlock asks first, and answering yes leads to the Store scene.
        Main.GetSingle().coin = 100;
        lockPanel.unlockMoneyFreeMode();
        Object.FindObjectOfType<InfoWindowsCtrl>().OnYes();
        Engine.Frame();
        Assert.Equal("Store", Application.loadedLevelName);
        OpenLevelSelect();
        Main.GetSingle().coin = 60000;
        // A saved high score in score:name form and a record count are seeded so the free panel
        // has one entry to load.
        PlayerPrefs.SetString(PlayPrefKeys.HighScore(0), "900:Ann");
        PlayerPrefs.SetInt(PlayPrefKeys.newRecordCount, 1);
        // 60000 coins pays 50000 and leaves 10000; free mode is saved, selected and shown with the
        // seeded record.
        lockPanel.unlockMoneyFreeMode();
        Assert.Equal(10000, Main.GetSingle().coin);
        Assert.Equal(1, PlayerPrefs.GetInt("FreeMode"));
        Assert.Equal("freemode", modes.isSelectMode);
        Assert.True(modes.freePanel.activeSelf);
        Assert.Equal("Ann", modes.freePanel.GetComponent<HighScore>().records[0].name);
        // With 15 stars the star path unlocks as well.
        Main.GetSingle().nowStarCount = 15;
        PlayerPrefs.DeleteKey("FreeMode");
        lockPanel.unlockStarFreeMode();
        Assert.Equal(1, PlayerPrefs.GetInt("FreeMode"));
        OpenLevelSelect();
        // After a reopen the free tab goes straight to the free panel, which loads the record
        // again.
        modes.freeModeBtn.isOn = true;
        modes.changeModePanel();
        Assert.Equal("Ann", modes.freePanel.GetComponent<HighScore>().records[0].name);
    }
}
