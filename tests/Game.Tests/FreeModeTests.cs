/*
 * Runs free mode end to end. StartFreeMode registers a SceneLoaded handler before loading
 * Level100, so the in-game scene, the maker manager and its spawn points exist before GameRunCtrl
 * starts. It then waits until the game and its level time manager exist. The makers field carries
 * that manager to the tests, which cover ring spawning, scoring, round end, high scores and the
 * round-time table.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class FreeModeTests : GameTest
{
    /// <summary>
    /// Points at z = 30, 5 and 300 give the spawning test one point that spawns and two that stay
    /// empty.
    /// </summary>
    static readonly Vector3[] spawnPoints = { new Vector3(0, 0, 30), new Vector3(0, 0, 5), new Vector3(0, 0, 300) };
    /// <summary>
    /// Set inside the scene-load handler, so it is null until StartFreeMode has loaded Level100.
    /// </summary>
    CircleTriggerMakerManager makers;

    GameRunCtrl StartFreeMode()
    {
        // Probabilities of 1 make every eligible point spawn.
        LevelTimeManager.GetInstance().createCirclrProbabilityArray = new[] { 1f };
        LevelTimeManager.GetInstance().createFlyItemProbabilityArray = new[] { 1f };
        Engine.SceneLoaded += scene =>
        {
            if (scene != "Level100") return;
            InGameScene.Build();
            makers = Add<CircleTriggerMakerManager>("Makers");
            makers.circlePrefab = (GameObject)Resources.Load("Prefab/Circle");
            makers.flyItemPrefab = (GameObject)Resources.Load("Prefab/FlyItem");
            makers.minPositionDistance = 20;
            foreach (Vector3 point in spawnPoints)
            {
                CircleTriggerMaker maker = Add<CircleTriggerMaker>("Point", makers.transform);
                maker.transform.position = point;
                maker.gameObject.AddComponent<SphereCollider>().isTrigger = true;
            }
            FlyItemFreemodeMaker flyMaker = Add<FlyItemFreemodeMaker>("FlyPoint", makers.transform);
            flyMaker.transform.position = new Vector3(40, 0, 0);
            flyMaker.gameObject.AddComponent<SphereCollider>().isTrigger = true;
            makers.GetCircleTriggerMakerList();
            makers.GetFlyItemFreemodeMakerList();
        };
        Loading.LoadFreeMode();
        RunUntil(() => GameRunCtrl.GetSingle() != null && GameRunCtrl.GetSingle().levelTimeManager != null);
        return GameRunCtrl.GetSingle();
    }

    [Fact]
    public void StartRunsFreeModeWithRoundClockAndScorePanel()
    {
        GameRunCtrl game = StartFreeMode();
        Assert.Equal("Level100", Application.loadedLevelName);
        Assert.True(game.inFreeMode);
        Assert.True(CircleEndTrigger.GetSingle() == null);
        Assert.False(game.map.activeSelf);
        Assert.Equal(Vector3.zero, game.cirlceGradeInfos.localScale);
        Assert.Equal(Vector3.one, game.cirlceScoreInfos.localScale);
        Assert.Equal(LevelTimeManager.GetInstance().GetRoundTime(0), game.gameTime);
        Assert.True(game.getReady.inGetReady);
        RunUntil(() => game.controlButtonEnableFlag);
        Engine.Frames(2);
        // The clock starts at round 0's time and only counts down once the controls are enabled.
        Assert.True(game.gameTime < LevelTimeManager.GetInstance().GetRoundTime(0));
    }

    [Fact]
    public void SpawnPointsNearTheBoatGrowRingsThatFaceAwayAndLoseThemWhenItLeaves()
    {
        GameRunCtrl game = StartFreeMode();
        Engine.Frames(2);
        CircleTriggerMaker[] points = makers.triggerMakerList.ToArray();
        Assert.NotNull(points[0].currentCircle);
        Assert.Null(points[1].currentCircle);
        Assert.Null(points[2].currentCircle);
        // Only the point at z = 30 grows a ring, turned to face +z; the points at 5 and 300 stay
        // empty.
        Assert.Equal(Vector3.forward, points[0].currentCircle.transform.forward);
        Assert.Single(makers.circleList);
        Assert.Single(makers.flyItemList);
        GameObject ring = points[0].currentCircle;
        game.ship.transform.position = new Vector3(0, 0, -200);
        Engine.Frames(2);
        // Moving the boat back to z = -200 removes the ring and empties circleList within two
        // frames.
        Assert.True(ring == null);
        Assert.Empty(makers.circleList);
    }

    [Fact]
    public void PassingRingsScoresAndAddsTimeWhileMissedRingsStay()
    {
        GameRunCtrl game = StartFreeMode();
        RunUntil(() => game.controlButtonEnableFlag);
        CircleControl ring = makers.triggerMakerList[0].currentCircle.GetComponent<CircleControl>();
        float time = game.gameTime;
        PlaceBoat(game, ring.transform.position);
        RunUntil(() => ring.hasCrossTrigger);
        Assert.Equal(100, game.circleTotalScore);
        Assert.Equal("100", game.circleTotalScoreText.text);
        Assert.True(Tween("CircleAwadeScore").isShow);
        // Crossing scores 100, shows the award tween and adds more than 2.5 s to the clock.
        Assert.True(game.gameTime > time + 2.5f);
        Engine.RunFor(ring.circleTween.hideTime + 0.5f);
        Assert.Equal(Vector3.zero, ring.transform.localScale);
        Engine.RunFor(0.6f);
        Assert.Equal(Vector3.zero, Tween("CircleAwadeScore").transform.localScale);
        Assert.True(ring == null);
        CircleControl missed = ((GameObject)Object.Instantiate(Resources.Load("Prefab/Circle"))).GetComponent<CircleControl>();
        missed.transform.position = game.ship.transform.position + new Vector3(4, 0, 3);
        Engine.RunFor(1);
        // A ring placed 5 units beside the boat (offset 4, 3) is neither missed nor crossed after
        // a second, and it keeps full scale.
        Assert.False(missed.missTriggerFlag || missed.hasCrossTrigger);
        Assert.Equal(Vector3.one, missed.transform.localScale);
        time = game.gameTime;
        FlyItem item = ((GameObject)Object.Instantiate(Resources.Load("Prefab/FlyItem"))).GetComponent<FlyItem>();
        game.OnFlyItemTriggerEnter(item);
        game.OnFlyItemTriggerEnter(item);
        // Each fly item adds 3 seconds, so two hits add 6; a hit while paused adds nothing.
        Assert.Equal(time + 6, game.gameTime, 3);
        game.ispause = true;
        game.OnFlyItemTriggerEnter(item);
        Assert.Equal(time + 6, game.gameTime, 3);
    }

    [Fact]
    public void RoundEndOffersTheScoreToTheHighScoreTable()
    {
        GameRunCtrl game = StartFreeMode();
        RunUntil(() => game.controlButtonEnableFlag);
        game.circleTotalScore = 700;
        game.gameTime = 0.01f;
        Engine.Frames(2);
        Assert.False(game.ispause);
        // A clock of 0.01 runs out, yet the game pauses only after winKeepTime.
        RunUntil(() => game.ispause, game.winKeepTime + 0.1f);
        FreeModeWinMenu menu = game.freeModeWinMenu;
        Assert.Equal("700", menu.scoreText.text);
        SubmitMenu submit = menu.submitMenu;
        Assert.True(Tween("SubmitMenu").isShow);
        Assert.Equal("Player", submit.playerNameTextMesh.text);
        submit.playerNameTextMesh.text = "";
        submit.OnButtonClick(submit.okButton);
        // An empty name makes OK shake the name field and saves no record.
        Assert.True(Holoville.HOTween.HOTween.IsTweening(submit.playerNameTextMesh.transform));
        Assert.Equal(0, PlayerPrefs.GetInt(PlayPrefKeys.newRecordCount));
        submit.playerNameTextMesh.text = "A very long player name";
        submit.CheckPlayerNameTextlength(submit.playerNameTextMesh);
        // Names are cut to 12 characters, so "A very long player name" keeps "A very long " with
        // its trailing space. The record is stored as score, colon, name.
        Assert.Equal("A very long ", submit.playerNameTextMesh.text);
        submit.OnButtonClick(submit.okButton);
        Assert.Equal("A very long ", PlayerPrefs.GetString(PlayPrefKeys.defaultPlayerName));
        Assert.Equal("700:A very long ", PlayerPrefs.GetString(PlayPrefKeys.HighScore(0)));
        Assert.Equal("A very long ", menu.winHighScore.nameTexts[0].text);
        Assert.Equal("700", menu.winHighScore.scoreTexts[0].text);
    }

    [Fact]
    public void NextRoundRetryAndPause()
    {
        GameRunCtrl game = StartFreeMode();
        RunUntil(() => game.controlButtonEnableFlag);
        game.ShowPause();
        Assert.True(game.freeModePause.menuStateInShowState);
        Assert.True(game.freeModePause.winHighScore.gameObject.activeSelf);
        Assert.Equal(0, TimeManager.scale);
        game.HidePause();
        Assert.Equal(1, TimeManager.scale);
        game.ShowFreeWin();
        game.OnNextRound();
        // OnNextRound moves to round 1, resets the clock to that round's time, unpauses and starts
        // get-ready again.
        Assert.Equal(1, game.levelTimeManager.currentFreeModeRoundIndex);
        Assert.Equal(LevelTimeManager.GetInstance().GetRoundTime(1), game.gameTime);
        Assert.False(game.ispause);
        Assert.True(game.getReady.inGetReady);
        game.ResetFreeModeLevel();
        RunUntil(() => game == null && GameRunCtrl.GetSingle() != null);
        Assert.Equal("Level100", Application.loadedLevelName);
    }

    [Fact]
    public void HighScoreTableRanksKeepsTheBestAndPersists()
    {
        HighScore table = Add<HighScore>("Table");
        table.maxRecordCount = 3;
        foreach (int score in new[] { 300, 100, 200, 50 })
        {
            int rank = table.GetNewRecordRank(score);
            if (rank != -1) table.FillNewHighScoreRecord(table.CreateCurrentNewRecord("p" + score, score), rank);
        }
        Assert.Equal(-1, table.GetNewRecordRank(100));
        Assert.Equal(-1, table.GetNewRecordRank(0));
        // With three slots filled by 300, 200 and 100, 50 was refused. A tie with 100 or a score
        // of 0 also gets -1, and 250 would take rank 1, after 300.
        Assert.Equal(1, table.GetNewRecordRank(250));
        HighScore reloaded = Add<HighScore>("Other");
        reloaded.LoadNewReocrdCount();
        // A second table loads the stored records in score order.
        Assert.Equal(new[] { "p300", "p200", "p100" }, reloaded.records.ConvertAll(r => r.name));
    }

    [Fact]
    public void RoundTimesClampOutOfRangeRounds()
    {
        LevelTimeManager times = LevelTimeManager.GetInstance();
        Assert.Equal(times.roundTimes[0], times.GetRoundTime(-3));
        // Round indices clamp: -3 reads the first entry and 99 the last.
        Assert.Equal(times.roundTimes[times.roundTimes.Count - 1], times.GetRoundTime(99));
    }
}
