/*
 * Builds the in-game scene entirely from code. BuildOnLoad hooks Engine.SceneLoaded so that Build
 * runs each time the ingame scene loads. Build creates each object and connects the references
 * between them. The boat gets physics, a child trigger sphere, and a LookPark child that holds a
 * Pointer grandchild. The camera's SmoothFollow targets the boat, CameraTurnControl gets that
 * follow plus extra named views, and the boat is finally given its camera.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The host's part for the "InGame" scene (scenes are not written): the LevelPrefabMaker that loads the
/// in-game UI, the boat at the origin facing +z, and the follow camera with its win and lose views.
/// </summary>
public static class InGameScene
{
    public static void BuildOnLoad()
    {
        // Each call adds another handler, so calling BuildOnLoad twice makes every ingame load
        // build the scene twice.
        Engine.SceneLoaded += scene => { if (scene == SceneNameKey.ingame) Build(); };
    }

    public static DW_BoatController Build()
    {
        new GameObject("LevelPrefabMaker").AddComponent<LevelPrefabMaker>();

        // Layers are looked up by name at run time, so these names must match the project's layer
        // list exactly.
        GameObject boatObject = new GameObject("Boat") { layer = LayerMask.NameToLayer("Yatch") };
        boatObject.AddComponent<Rigidbody>();
        boatObject.AddComponent<BoxCollider>().size = new Vector3(1, 1, 2);
        DW_BoatController boat = boatObject.AddComponent<DW_BoatController>();

        GameObject area = new GameObject("AreaTrigger") { layer = LayerMask.NameToLayer("BoatAreaTrigger") };
        // The 60-unit trigger sphere is parented to the boat so that it travels with it.
        area.transform.parent = boatObject.transform;
        SphereCollider areaTrigger = area.AddComponent<SphereCollider>();
        areaTrigger.isTrigger = true;
        areaTrigger.radius = 60;

        GameObject park = new GameObject("LookPark");
        park.transform.parent = boatObject.transform;
        GameObject pointer = new GameObject("Pointer");
        pointer.transform.parent = park.transform;
        boat.boatLookPark = park.AddComponent<LookPark>();
        boat.boatLookPark.pointer = pointer.transform;

        GameObject cameraObject = new GameObject("FollowCamera");
        cameraObject.AddComponent<Camera>();
        SmoothFollow follow = cameraObject.AddComponent<SmoothFollow>();
        follow.target = boatObject.transform;
        follow.cameraList = new List<SmoothFollowData>
        {
            new SmoothFollowData { name = "Follow", distance = 10, height = 5 },
            new SmoothFollowData { name = "Bow", distance = -1, height = 1.5f, lookHeight = 1.5f, damping = 20 },
        };
        CameraTurnControl turn = cameraObject.AddComponent<CameraTurnControl>();
        turn.cameraFollow = follow;
        // These two names equal the name fields of the additionView entries built just below.
        turn.winCameraName = "Win";
        turn.overCameraName = "Over";
        turn.additionView = new List<SmoothFollowData>
        {
            new SmoothFollowData { name = "Win", distance = 6, height = 2, angle = 180 },
            new SmoothFollowData { name = "Over", distance = 15, height = 8 },
        };
        // The boat and the camera now refer to each other: the follow targets the boat's
        // transform, and the boat holds the follow.
        boat.shipCamera = follow;
        return boat;
    }
}
