/*
 * Covers the level-building and designer helpers: layout and height tools, prefab makers, level
 * tables, spawn-point managers, sprite search, and the save and batching helpers. Most tests call
 * the methods an editor menu would, in the order the tool expects, such as gathering a list before
 * sorting, placing or scaling from it. They then compare the resulting names, positions and lists.
 * AssertSpread is the shared check that generated track positions stay inside 0..1 and strictly
 * increase.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DesignerToolTests : GameTest
{
    [Fact]
    public void ObjectLayoutSortsDropsMissingAndPlacesOnTheGrid()
    {
        ObjectLayout layout = Add<ObjectLayout>("Layout");
        foreach (string name in new[] { "c", "a", "d", "b" }) Obj(name, layout.transform);
        layout.GetSortedObjectList();
        layout.SortListByName();
        Assert.Equal("abcd", string.Concat(layout.sortedObjectList.Select(o => o.name)));
        Object.DestroyImmediate(layout.sortedObjectList[2]);
        // With c destroyed, sorting by transform index drops the dead entry and returns to
        // hierarchy order: a, d, b.
        layout.SortListByTransformIndex();
        Assert.Equal("adb", string.Concat(layout.sortedObjectList.Select(o => o.name)));
        layout.horizontalEachCount = 2;
        layout.verticalEachCount = 1;
        layout.startOffset = new Vector3(1, 0, 0);
        layout.interval = new Vector3(10, 5, 3);
        Menu(layout, "SortObjects");
        // With two items per row, item 1 sits at start x 1 plus one x interval of 10, giving 11.
        // Item 2 begins a new row, back at x = 1 and up one y interval of 5.
        Assert.Equal(new Vector3(11, 0, 0), layout.sortedObjectList[1].transform.localPosition);
        Assert.Equal(new Vector3(1, 5, 0), layout.sortedObjectList[2].transform.localPosition);
    }

    [Fact]
    public void HeightsScaleUndoAndSnapToTheGround()
    {
        SetScalePositionHeight heights = Add<SetScalePositionHeight>("Heights");
        SetPosition rock = Add<SetPosition>("Rock", heights.transform);
        rock.transform.position = new Vector3(0, 4, 0);
        // A layer mask of 1 selects only layer 0 for the ground linecast.
        rock.linecastLayer = 1;
        rock.targetHeight = 0.5f;
        heights.FreshTargetScaleList();
        heights.scaleValue = 1.5f;
        heights.SetScale();
        Assert.Equal(6, rock.transform.position.y, 3);
        heights.scaleValue = 0;
        heights.SetScale();
        // Scaling by 1.5 moves the rock from height 4 to 6, and UndoScale brings it back to 4 even
        // after a scale of 0 was applied on top.
        heights.UndoScale();
        Assert.Equal(4, rock.transform.position.y, 3);
        BoxCollider ground = Add<BoxCollider>("Ground");
        ground.size = new Vector3(10, 1, 10);
        ground.transform.position = new Vector3(0, -3, 0);
        heights.FreshsetPositionListList();
        ground.isTrigger = true;
        heights.SetPositionSetTargetLocalPosition();
        // The trigger ground is ignored, so y stays 4. Once the ground is solid, its top at -2.5
        // plus targetHeight 0.5 puts the rock at -2.
        Assert.Equal(4, rock.transform.position.y, 3);
        ground.isTrigger = false;
        heights.SetPositionSetTargetLocalPosition();
        Assert.Equal(-2, rock.transform.position.y, 3);
        SetPosition pole = Obj("Pole").AddComponent<SetPosition>();
        pole.setHeight = true;
        pole.targetHeight = 7;
        Engine.Frame();
        Assert.Equal(7, pole.transform.position.y);
    }

    [Fact]
    public void MakersBuildContentFromTheirListsAndSpreadPositions()
    {
        GameObject ringPrefab = (GameObject)Resources.Load("Prefab/Circle");
        IsLandsMaker islands = Obj("Islands").AddComponent<IsLandsMaker>();
        islands.isLandList.Add(new IslandConfigure { islandPrefab = ringPrefab, targetPosition = new Vector3(1, 2, 3), targetRotation = new Vector3(0, 90, 0) });
        Engine.Frame();
        Transform island = islands.transform.GetChild(0);
        Assert.Equal(new Vector3(1, 2, 3), island.localPosition);
        Assert.Equal(90, island.localEulerAngles.y, 3);
        // The maker builds the island at its configured local pose, empties isLandList afterwards
        // and marks the mesh for static batching.
        Assert.Empty(islands.isLandList);
        Assert.True(island.GetComponentInChildren<MeshRenderer>().isPartOfStaticBatch);
        GameObject makerObject = Obj("Rings");
        // The object stays inactive while the maker's fields are filled in, so the build that runs
        // on activation sees them. Clones are named with their 1-based list index.
        makerObject.SetActive(false);
        CircleMaker rings = makerObject.AddComponent<CircleMaker>();
        rings.circleControlPrefab = ringPrefab;
        rings.moneyPrefab = (GameObject)Resources.Load("Prefab/Money");
        rings.circleList = new List<IslandConfigure> { new IslandConfigure { islandPrefab = ringPrefab }, new IslandConfigure { islandPrefab = rings.moneyPrefab } };
        makerObject.SetActive(true);
        Assert.Equal(new[] { "Circle(Clone)1", "Money(Clone)2" }, rings.circleControlInstance.Select(o => o.name));
        rings.circleLengthPosition = new List<float> { 0, 0, 0 };
        rings.averageInterverAndRandomRange = true;
        rings.RangeLengthPosition();
        // For three positions the averaged mode derives an interval of 1/7. With averaging off and
        // an interval of 0.1, the random range comes out at 0.2.
        Assert.Equal(1f / 7, rings.minCircleLengthPositionInterval, 4);
        AssertSpread(rings.circleLengthPosition);
        rings.averageInterverAndRandomRange = false;
        rings.minCircleLengthPositionInterval = 0.1f;
        rings.RangeLengthPosition();
        Assert.Equal(0.2f, rings.minCircleLengthPositionRandomRange, 4);
        AssertSpread(rings.circleLengthPosition);
        FlyItemMaker flyItems = Add<FlyItemMaker>("FlyItems");
        flyItems.flyItemInstance = new List<GameObject> { Obj("x", flyItems.transform), Obj("y", flyItems.transform) };
        flyItems.flyItemInstance.Reverse();
        flyItems.FreshFlyItemName();
        // After the list is reversed, FreshFlyItemName reorders the children to match it and
        // numbers the names from FlyItem1.
        Assert.Same(flyItems.flyItemInstance[0].transform, flyItems.transform.GetChild(0));
        Assert.Equal("FlyItem1", flyItems.flyItemInstance[0].name);
        flyItems.flyItemLengthPosition = new List<float> { 0, 0 };
        flyItems.RangeLengthPosition();
        AssertSpread(flyItems.flyItemLengthPosition);
        IsLandsLoader loader = Add<IsLandsLoader>("Loader");
        loader.isLandPrefabs = new[] { rings.moneyPrefab, ringPrefab };
        // Prefabs are found by name whatever their order in isLandPrefabs; an unknown name returns
        // null.
        Assert.Same(ringPrefab, loader.GetIsLandPrefab("Circle"));
        Assert.Null(loader.GetIsLandPrefab("Rock"));
    }

    static void AssertSpread(List<float> positions)
    {
        for (int i = 0; i < positions.Count; i++)
        {
            Assert.InRange(positions[i], 0, 1);
            if (i > 0) Assert.True(positions[i] > positions[i - 1]);
        }
    }

    [Fact]
    public void LevelTablesAdjustCutAndClamp()
    {
        LevelTimeManager times = LevelTimeManager.GetInstance();
        times.gameTimeArray = new float[] { 10, 20, 30, 40, 50, 60 };
        times.gameWinGoldCoinArray = new[] { 100 };
        times.levelAdjustTime = 2.7f;
        times.AdjustGameTimeArray();
        times.AdjustGoldTimeArray();
        // levelAdjustTime 2.7 adds 2 to every entry, so time 10 becomes 12 and gold 100 becomes
        // 102.
        Assert.Equal(12, times.gameTimeArray[0]);
        Assert.Equal(102, times.gameWinGoldCoinArray[0]);
        // Out-of-range levels clamp: level 7 reads the only gold entry, and -5 gives the same
        // ratios as level 1.
        Assert.Equal(102, times.GetGameWinGoldCoin(7));
        Assert.Equal(times.GetGameLeftTimeRatioArray(1), times.GetGameLeftTimeRatioArray(-5));
        times.specialLevelIndex = new List<int> { 3 };
        times.needEvenLevelNumber = true;
        times.CutoffLevelTime();
        // From the adjusted times 12..62, the cut with specialLevelIndex 3 and an even count
        // leaves 22, 32, 42, 62; a second cut without the even rule leaves 22 and 42.
        Assert.Equal(new float[] { 22, 32, 42, 62 }, times.gameTimeArray);
        times.needEvenLevelNumber = false;
        times.CutoffLevelTime();
        Assert.Equal(new float[] { 22, 42 }, times.gameTimeArray);
        Assert.Equal(0.5f, times.GetCreateCirclrProbability(0));
        GameRunCtrl game = StartLevel(1);
        LevelTimeManager.GetInstance().SetGameOver();
        Assert.True(game.isLose);
        LevelTimeManager.GetInstance().SetGameWin();
        Assert.True(game.iswin);
    }

    [Fact]
    public void SpawnPointListsAreGatheredNumberedAndLinked()
    {
        CircleTriggerMakerManager manager = Add<CircleTriggerMakerManager>("Manager");
        CircleTriggerMaker second = Add<CircleTriggerMaker>("b", manager.transform);
        Add<FlyItemFreemodeMaker>("f", manager.transform);
        CircleTriggerMaker first = Add<CircleTriggerMaker>("a", manager.transform);
        first.transform.SetSiblingIndex(0);
        manager.GetCircleTriggerMakerList();
        manager.GetFlyItemFreemodeMakerList();
        // Makers are gathered in sibling order, so a, moved to index 0, comes first. The fly-item
        // maker is kept out of triggerMakerList and numbered in its own list.
        Assert.Equal(new[] { first, second }, manager.triggerMakerList);
        Assert.Equal("CircleTriggerMaker1", first.name);
        Assert.Same(manager, second.triggermakerManager);
        Assert.Equal("FlyItemFreemodeMaker1", manager.flyItemFreemodeMakerList[0].name);
        manager.Reset();
        second.Reset();
        Assert.Equal("CircleTriggerMakerManager", manager.name);
        Assert.Equal("CircleTriggerMaker", second.name);
    }

    [Fact]
    public void SpriteSearchFindsImagesAndTk2dSpritesAndOutlivesSceneLoads()
    {
        ImageSpriteSearch search = Add<ImageSpriteSearch>("Search");
        Image coin = Add<Image>("Coin");
        coin.sprite = Sprite.Placeholder("coin");
        Add<Image>("Star").sprite = Sprite.Placeholder("star");
        Add<Image>("Blank");
        Add<tk2dSprite>("Sprite");
        search.searchTargetSprite = Sprite.Placeholder("coin");
        search.SearchImage();
        // Only the Coin image matches the target sprite; the blank image and the tk2d sprite are
        // not returned.
        Assert.Equal(new[] { coin }, search.resultImages);
        search.searchTargetSprite = null;
        search.searchName = "star";
        search.SearchImage();
        Assert.Equal(new[] { "Star" }, search.resultImages.Select(i => i.name));
        search.SearchTk2dSpriteSprite();
        Assert.Single(search.result2dSprite);
        Engine.Frame();
        // After a scene load the search object survives and is renamed ImageSpriteSearch, while
        // the scene's images are destroyed.
        Application.LoadLevel("Garage");
        Engine.Frame();
        Assert.True(search != null && coin == null);
        Assert.Equal("ImageSpriteSearch", search.name);
    }

    [Fact]
    public void SaveDataAndBatchingHelpers()
    {
        Main main = Main.GetSingle();
        main.nowBoatIndex = 2;
        main.SaveBoatData();
        main.nowBoatIndex = 0;
        main.LoadBoatData();
        Assert.Equal(2, main.nowBoatIndex);
        Application.LoadLevel("Garage");
        Engine.Frame();
        // ReLoadCurrentLevel takes effect on the next frame, which is why a SceneLoaded handler
        // registered after the call still sees the Garage load.
        main.ReLoadCurrentLevel();
        bool reloaded = false;
        Engine.SceneLoaded += scene => reloaded = scene == "Garage";
        Engine.Frame();
        Assert.True(reloaded);
        QuickLightMappingSetting lights = Add<QuickLightMappingSetting>("Lights");
        SceneStaticCombine statics = Add<SceneStaticCombine>("Statics");
        MeshRenderer lit = Add<MeshRenderer>("Rock", lights.transform), plain = Add<MeshRenderer>("Tree", statics.transform);
        Engine.Frame();
        // Both helpers mark the renderers under them for static batching after one frame.
        Assert.True(lit.isPartOfStaticBatch && plain.isPartOfStaticBatch);
    }
}
