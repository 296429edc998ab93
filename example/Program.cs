using System;
using UnityEngine;

// The host's part, and no more: build the splash scene, let the game load the cover, pick level 1, build the
// InGame scene when the engine loads it, close the tutorial, hold the forward key and step frames until a menu shows.
Engine.SceneLoaded += scene => { if (scene == "Splash") new GameObject("Splash").AddComponent<SplashControl>(); };
InGameScene.BuildOnLoad();
Application.LoadLevel("Splash");
while (Application.loadedLevelName != SceneNameKey.cover) Engine.Frame();
Console.WriteLine("Loaded scene: " + Application.loadedLevelName);

int coinsBefore = Main.GetSingle().coin;
Main.GetSingle().nowlevel = 1;
Loading.LoadLevel();
while (GameRunCtrl.GetSingle() == null || GameRunCtrl.GetSingle().levelTimeManager == null) Engine.Frame();
Console.WriteLine("Loaded scene: " + Application.loadedLevelName + ", level " + Main.GetSingle().nowlevel);
Tutorial.GetInstance().CloseTutorial(); // the player closes level 1's tutorial

Engine.KeyDown(KeyCode.UpArrow);
GameRunCtrl game = GameRunCtrl.GetSingle();
for (int frame = 0; frame < 60 * 120 && !game.winMenu.root.localScale.Equals(Vector3.one) && !game.lose.menuStateInShowState; frame++) Engine.Frame();
Engine.RunFor(3);

Console.WriteLine("Rings passed: " + game.GetCirclesCrossCount() + ", missed: " + game.GetCirclesMissCount() + " of " + game.buoyCircles.Count);
Console.WriteLine("Stars: " + game.GetCircleGrade(game.GetCirclesCrossCount()) + ", time left: " + game.gameTime.ToString("F1") + " s");
Console.WriteLine("Coins before: " + coinsBefore + ", after: " + Main.GetSingle().coin);
Console.WriteLine("Saved Level1: " + PlayerPrefs.GetInt("Level1", -1) + ", Level2: " + PlayerPrefs.GetInt("Level2", -1));
Console.WriteLine("Menu shown: " + (game.lose.menuStateInShowState ? "lose menu" : game.iswin ? "win menu" : "none"));
