/*
 * Exercises the camera and scenery behaviours through the test engine and checks their effect on
 * transforms, names and flags. Each test builds objects with the GameTest helpers, advances
 * simulated time with Engine.Frame, Frames or RunFor, and then reads component state. Order
 * matters: fields are set before the first frame so start-up code sees them, and flags such as
 * iswin, isLose or ispause are changed before the frame that should react.
 */
using UnityEngine;
using Xunit;

public class CameraSceneTests : GameTest
{
    [Fact]
    public void FollowCameraTracksTheBoatAndTurnsToTheWinAndLoseViews()
    {
        GameRunCtrl game = StartLevel(1);
        SmoothFollow follow = game.ship.shipCamera;
        // The follow camera starts at z = -10. After the boat moves to z = 20, two seconds must
        // carry the camera past z = 5, and it must aim one unit above the ship to within a whole
        // degree.
        Assert.Equal(-10, follow.transform.position.z, 0);
        PlaceBoat(game, new Vector3(0, 0, 20));
        Engine.RunFor(2);
        Assert.True(follow.transform.position.z > 5);
        Assert.Equal(0, Angle(follow.transform.forward, game.ship.transform.position + Vector3.up - follow.transform.position), 0);
        // Setting iswin switches to the "Win" view on the next frame, which also raises the black
        // flash mask and leaves four entries in cameraList.
        game.iswin = true;
        Engine.Frame();
        Assert.Equal("Win", follow.cameraName);
        Assert.True(CameraTurnControl.GetInstance().hasFlashBlackMasker);
        Assert.Equal(4, follow.cameraList.Count);
        game.iswin = false;
        game.isLose = true;
        // Time scale is zeroed before the loss, yet angleOffset must still reach 10..20 within 1.5
        // s, so the "Over" view is expected to move while game time is stopped.
        TimeManager.scale = 0;
        Engine.Frame();
        Assert.Equal("Over", follow.cameraName);
        Engine.RunFor(1.5f);
        Assert.InRange(follow.angleOffset, 10, 20);
        Camera finish = CircleEndTrigger.GetSingle().triggerCamera;
        finish.enabled = true;
        Engine.Frame();
        Assert.Equal(0, Angle(finish.transform.forward, follow.target.position - finish.transform.position), 0);
    }

    [Fact]
    public void WaterFollowsTheBoatInSteps()
    {
        WaterAreaControl water = Add<WaterAreaControl>("Water");
        water.maxRange = 100;
        water.transform.position = new Vector3(5, -1, 5);
        Engine.Frame();
        // One frame pulls the water from (5, -1, 5) to the origin. With maxRange 100 and the boat
        // at (250, 0, -150), x is 100 after one more frame and 200 after two more, while z settles
        // at -100, the boat's -150 cut toward zero to a multiple of 100.
        Assert.Equal(Vector3.zero, water.transform.position);
        DW_BoatController boat = Add<DW_BoatController>("Boat");
        boat.transform.position = new Vector3(250, 0, -150);
        Engine.Frame();
        Assert.Equal(new Vector3(100, 0, -100), water.transform.position);
        Engine.Frames(2);
        Assert.Equal(new Vector3(200, 0, -100), water.transform.position);
    }

    [Fact]
    public void WindTrailsFollowTheBoatsSpeed()
    {
        GameRunCtrl game = StartLevel(1);
        WindLineControl wind = Add<WindLineControl>("Wind", game.ship.transform);
        for (int i = 0; i < 4; i++) Add<TrailRenderer>("Trail" + i, wind.transform).enabled = i == 0;
        wind.ship = game.ship;
        wind.speedRange = new Vector2(5, 30);
        wind.enableInterval = wind.disableInterval = 0.2f;
        // Only Trail0 starts enabled, so the split must give one enabled and three disabled
        // trails.
        wind.FreshTrailRenderDisableList();
        Assert.Single(wind.enableTrailRenders);
        Assert.Equal(3, wind.disableTrailRenders.Count);
        // While paused, a speed of 10 (inside speedRange 5..30) must enable nothing over five
        // frames.
        game.ispause = true;
        game.ship.GetComponent<Rigidbody>().velocity = Vector3.forward * 10;
        Engine.Frames(5);
        Assert.Single(wind.enableTrailRenders);
        game.ispause = false;
        // Velocity is set again before every frame so the speed stays 10 while at least two trails
        // must stay on.
        for (int i = 0; i < 60; i++) { game.ship.GetComponent<Rigidbody>().velocity = Vector3.forward * 10; Engine.Frame(); Assert.True(wind.enableTrailRenders.Count >= 2); }
        Assert.All(wind.enableTrailRenders, t => Assert.True(t.enabled));
        game.ship.GetComponent<Rigidbody>().velocity = Vector3.zero;
        Engine.Frames(2);
        Assert.Empty(wind.enableTrailRenders);
        Assert.All(wind.disableTrailRenders, t => Assert.False(t.enabled));
    }

    [Fact]
    public void ParkPointerTurnsFlatTowardItsTarget()
    {
        LookPark park = Add<LookPark>("Park");
        park.pointer = Obj("Pointer", park.transform).transform;
        Engine.Frame();
        Assert.False(park.gameObject.activeSelf);
        Transform target = Obj("Target").transform;
        target.position = new Vector3(10, 5, 0);
        park.SetLookTarget(target);
        Engine.Frame();
        Assert.True(park.gameObject.activeSelf);
        // The target at (10, 5, 0) lies toward +x and its height is ignored, so the marker only
        // yaws 90 degrees with no pitch.
        Assert.Equal(new Vector3(0, 90, 0), park.transform.eulerAngles);
        park.SetLookTarget(null);
        Assert.False(park.gameObject.activeSelf);
    }

    [Fact]
    public void GarageCameraTurnsWithDragsAndZoomsWithTheWheel()
    {
        CameraRotation rotation = Add<CameraRotation>("Camera");
        rotation.X = 5;
        Engine.Frame();
        Engine.SendGuiEvent(EventType.MouseDrag, new Vector2(-50, 400));
        // A drag of -50 on x turns X from 5 to 355, a change of -10 wrapped into 0..360, while the
        // large y drag pins Y at MaxY.
        Assert.Equal(355, rotation.X, 3);
        Assert.Equal(rotation.MaxY, rotation.Y);
        Assert.Equal(new Vector3(60, 355, 0), rotation.transform.eulerAngles);
        Engine.SendGuiEvent(EventType.ScrollWheel, new Vector2(0, 3));
        // A wheel delta of 3 scales the object by 0.99^-3, about 1.0306.
        Assert.Equal(Mathf.Pow(0.99f, -3), rotation.transform.localScale.x, 4);
    }

    [Fact]
    public void CameraSetupAppliesAspectAndCullDistances()
    {
        Camera camera = Add<Camera>("Camera");
        camera.farClipPlane = 500;
        camera.gameObject.AddComponent<CameraConfig>();
        CameraCullByDistanceWithLayer cull = camera.gameObject.AddComponent<CameraCullByDistanceWithLayer>();
        cull.cullDistance[8] = 120;
        Engine.Frame();
        Assert.Equal(1.6f, camera.aspect);
        Assert.Same(cull.cullDistance, camera.layerCullDistances);
        // FreashData keeps layer 8's nonzero 120 and fills zero entries, such as layer 0, with the
        // far clip distance of 500; DefaultData then puts layer 8 at 500 as well.
        cull.FreashData();
        Assert.Equal(120, cull.cullDistance[8]);
        Assert.Equal(500, cull.cullDistance[0]);
        cull.DefaultData();
        Assert.Equal(500, cull.cullDistance[8]);
    }

    [Fact]
    public void StarsSpinBobAndShrinkAway()
    {
        ItemCtrl star = Add<ItemCtrl>("Star");
        star.inside = Obj("Inside", star.transform).transform;
        star.outline = Obj("Outline", star.transform).transform;
        Engine.Frame();
        Engine.RunFor(0.5f);
        // Half a second turns the inside part roughly half a turn and lifts the star into the 2..3
        // height band.
        Assert.InRange(star.inside.eulerAngles.y, 150, 210);
        Assert.InRange(star.transform.position.y, 2, 3);
        // StarEndAnimate shrinks the star below a tenth of its size, and within 1.1 s its object
        // is destroyed.
        star.StarEndAnimate();
        Engine.RunFor(0.5f);
        Assert.True(star.transform.localScale.x < 0.1f);
        Engine.RunFor(0.6f);
        Assert.True(star == null);
    }

    [Fact]
    public void DecorationsBobPlayAndSwitch()
    {
        boatMovey bob = Add<boatMovey>("Bob");
        Engine.RunFor(0.9f);
        // The bob reaches 0.3..0.5 by 0.9 s and drops below its start height by 1.4 s.
        Assert.InRange(bob.transform.localPosition.y, 0.3f, 0.5f);
        Engine.RunFor(0.5f);
        Assert.True(bob.transform.localPosition.y < 0);
        Des effect = Add<Des>("Effect");
        effect.effect = effect.gameObject.AddComponent<AudioSource>();
        Engine.Frame();
        Assert.True(effect.effect.isPlaying);
        Engine.RunFor(1.9f);
        Assert.True(effect == null);
        BlackBg mask = Add<BlackBg>("Mask");
        Engine.Frame();
        Assert.Equal(Vector3.zero, mask.transform.localScale);
        mask.Show();
        Assert.Equal(Vector3.one, mask.transform.localScale);
        ChangeImage change = Add<ChangeImage>("Image");
        change.image = change.gameObject.AddComponent<tk2dSprite>();
        change.type2Id = "night";
        change.ShowType2();
        Assert.Equal("night", change.image.spriteName);
        PlayAudioSource player = Add<AudioSource>("Audio").gameObject.AddComponent<PlayAudioSource>();
        // Reset picks up the AudioSource on the same object as targetAudio, which Play and Stop
        // then drive.
        player.Reset();
        player.Play();
        Assert.True(player.targetAudio.isPlaying);
        player.Stop();
        Assert.False(player.targetAudio.isPlaying);
    }
}
