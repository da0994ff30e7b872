using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine stand-in is one shared state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A new run of the game, as a new process starts it: a fresh engine, saves in dataPath (a new
/// folder when none is given) and LevelManager's statics as the game starts them.
/// </summary>
static class NewRun
{
  public static string Start(string dataPath = null) {
    dataPath = dataPath ?? Directory.CreateTempSubdirectory().FullName;
    EngineLoop.Reset(dataPath);
    typeof(LevelManager).GetField("users", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
    LevelManager.currentLevel = "level1";
    LevelManager.currentBpm = 60;
    return dataPath;
  }

  public static StringWriter CaptureConsole() {
    StringWriter output = new StringWriter();
    System.Console.SetOut(output);
    return output;
  }

  /// <summary>Sets up the game scene when the game asks for it; returns what it set up.</summary>
  public static GameController1[] WithGameScene() {
    GameController1[] game = new GameController1[1];
    EngineLoop.sceneLoading = scene => game[0] = scene == "game" ? GameScene.Setup() : game[0];
    return game;
  }

  public static void RunTo(double time, List<KeyValuePair<double, KeyCode>> presses) {
    while (AudioSettings.dspTime < time - Program.Step / 2) {
      Program.Frame(presses);
    }
  }
}
