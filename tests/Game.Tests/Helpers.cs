/*
 * Every test builds on this base class and its helpers. The constructor clears the simulated
 * engine, saved preferences, the random seed, the recorded audio and the static singletons, so
 * each test starts from nothing. The static helpers build named objects, find tweens, step frames
 * until a condition holds and start a level the way the player does. The assembly attribute turns
 * off parallel runs because all of this state is static and shared.
 */
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Shared scene helpers: a fresh world per test, object builders and the level starts.</summary>
public abstract class GameTest
{
    protected GameTest()
    {
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        // A fixed seed keeps random choices the same on every run.
        UnityEngine.Random.InitState(7);
        AudioController.Played.Clear();
        // These static fields keep instances and flags across tests; each is reached by reflection
        // because it is non-public.
        foreach (var (type, field) in new[] { (typeof(ZallalinSDK), "instance"), (typeof(ZallalinSDKManager), "instance"), (typeof(ControlItem), "singleton"),
            (typeof(NotificationCenter), "defaultCenter"), (typeof(VascoGames.Common.Singleton<VascoGames.MoreGames.MoreGamesManager>), "made") })
        {
            FieldInfo f = type.GetField(field, BindingFlags.Static | BindingFlags.NonPublic);
            // Bool fields go back to false and reference fields to null, so no instance or flag
            // carries over from the previous test.
            f.SetValue(null, f.FieldType == typeof(bool) ? (object)false : null);
        }
    }

    protected static GameObject Obj(string name, Transform parent = null, int layer = 0)
    {
        GameObject go = new GameObject(name) { layer = layer };
        // Passing false keeps the child's local position, rotation and scale as built, instead of
        // adjusting them to preserve a world pose.
        if (parent != null) go.transform.SetParent(parent, false);
        return go;
    }
    protected static T Add<T>(string name, Transform parent = null) where T : Component { return Obj(name, parent).AddComponent<T>(); }
    protected static Text Txt(string name, Transform parent = null, string text = "") { Text t = Add<Text>(name, parent); t.text = text; return t; }
    /// <summary>
    /// Invokes a parameterless instance method by name, public or not; with a misspelt name
    /// GetMethod returns null and the call throws.
    /// </summary>
    protected static void Menu(object target, string method) { target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(target, null); }
    /// <summary>
    /// Returns the first tween with the given name, or null when none matches.
    /// </summary>
    protected static UITween Tween(string name) { return Array.Find(UnityEngine.Object.FindObjectsOfType<UITween>(), t => t.tweenName == name); }

    /// <summary>
    /// The dot product is clamped because rounding can push it just past ±1, where Acos returns
    /// NaN.
    /// </summary>
    protected static float Angle(Vector3 a, Vector3 b) { return (float)Math.Acos(Mathf.Clamp(Vector3.Dot(a.normalized, b.normalized), -1, 1)) * Mathf.Rad2Deg; }

    protected static void RunUntil(Func<bool> done, float maxSeconds = 30)
    {
        // Simulated time advances 1/60 s per frame and the condition is checked before each frame,
        // so a condition already true runs no frames; with the default 30 s the loop gives up
        // after about 1800 frames.
        for (float t = 0; !done(); t += 1 / 60f)
        {
            if (t > maxSeconds) throw new TimeoutException("condition not met in " + maxSeconds + " s");
            Engine.Frame();
        }
    }

    /// <summary>Starts level n as the player does (Loading.LoadLevel into the InGame scene), closes its tutorial and waits out the countdown.</summary>
    protected static GameRunCtrl StartLevel(int level, bool waitCountdown = true)
    {
        // The scene builder is armed before loading so the InGame scene has its content when it
        // loads.
        InGameScene.BuildOnLoad();
        Main.GetSingle().nowlevel = level;
        Loading.LoadLevel();
        // Waits until the level controller exists and has its time manager, the point at which its
        // fields are usable.
        RunUntil(() => GameRunCtrl.GetSingle() != null && GameRunCtrl.GetSingle().levelTimeManager != null);
        GameRunCtrl game = GameRunCtrl.GetSingle();
        // Closing the tutorial lets the countdown start; the wait then ends once controls are
        // enabled and the boat's body is no longer kinematic.
        if (waitCountdown) Tutorial.GetInstance().CloseTutorial();
        if (waitCountdown) RunUntil(() => game.controlButtonEnableFlag && !game.ship.GetComponent<Rigidbody>().isKinematic);
        return game;
    }

    /// <summary>Puts the boat just before a point on the track, moving forward at speed.</summary>
    protected static void PlaceBoat(GameRunCtrl game, Vector3 at, float speed = 15)
    {
        // The boat starts three units behind the point along z with forward velocity, so it runs
        // into a trigger placed there on the following frames.
        game.ship.transform.position = at - Vector3.forward * 3;
        game.ship.GetComponent<Rigidbody>().velocity = Vector3.forward * speed;
    }
}

/// <summary>Receives messages sent by SendMessage and records them.</summary>
public class Receiver : MonoBehaviour
{
    public System.Collections.Generic.List<string> got = new System.Collections.Generic.List<string>();
    /// <summary>
    /// These handlers are private and are reached only by SendMessage using their names.
    /// </summary>
    void Yes() { got.Add("Yes"); }
    void No() { got.Add("No"); }
    void Buy() { got.Add("Buy"); }
    void Watch() { got.Add("Watch"); }
}
