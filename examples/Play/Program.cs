// The start: plays the game from the command line on the engine stand-in, doing the engine's
// part and no more. Arguments: an optional level text file (played as a challenge),
// --level NAME, and key presses KEY:SECONDS with KEY one of R, L, Esc.
using Nortetec;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

public static class Program
{
  public const float Step = 1f / 60;
  private static readonly Dictionary<string, KeyCode> keys = new Dictionary<string, KeyCode> {
    { "R", KeyCode.RightArrow }, { "L", KeyCode.LeftArrow }, { "Esc", KeyCode.Escape } };

  public static void Main(string[] args) {
    List<KeyValuePair<double, KeyCode>> presses = new List<KeyValuePair<double, KeyCode>>();
    string levelFile = null;
    for (int i = 0; i < args.Length; i++) {
      string[] press = args[i].Split(':');
      if (args[i] == "--level") {
        LevelManager.currentLevel = args[++i];
      } else if (press.Length == 2 && keys.ContainsKey(press[0])) {
        presses.Add(new KeyValuePair<double, KeyCode>(double.Parse(press[1], CultureInfo.InvariantCulture), keys[press[0]]));
      } else {
        levelFile = args[i];
      }
    }
    EngineLoop.sceneLoading = scene => {
      if (scene == "game") {
        GameScene.Setup();
      }
    };
    AppConfig.Init();
    if (levelFile == null) {
      LevelManager.LoadGame();
    } else {
      LevelManager.LoadChallenge(new ChallengeInfo {
        timestamp = DateTimeOffset.UtcNow.ToUnixTimeSeconds(), leveldata = File.ReadAllText(levelFile), bpm = 60 });
    }
    Play(presses);
    Print();
  }

  /// <summary>
  /// Runs frames, pressing each key in the first frame at or after its time (seconds from the
  /// start), until another scene is requested; then one more frame.
  /// </summary>
  public static void Play(List<KeyValuePair<double, KeyCode>> presses) {
    string scene = Application.loadedLevelName;
    while (Application.loadedLevelName == scene) {
      Frame(presses);
    }
    Frame(presses);
  }

  public static void Frame(List<KeyValuePair<double, KeyCode>> presses) {
    double time = AudioSettings.dspTime + Step + 1e-6;
    foreach (KeyValuePair<double, KeyCode> press in presses.FindAll(p => p.Key <= time)) {
      Input.Press(press.Value);
    }
    presses.RemoveAll(p => p.Key <= time);
    EngineLoop.Frame(Step);
  }

  private static void Print() {
    string level = LevelManager.currentLevel;
    Console.WriteLine("Scene requested: " + Application.loadedLevelName);
    Console.WriteLine("Score: " + LevelManager.currentScore);
    RythmHiscores hiscores;
    SaveManager.Load(level + RythmHiscoresConstants.saveName, out hiscores);
    Console.WriteLine("Hiscores of " + level + ":");
    foreach (RythmScore s in hiscores.scores) {
      Console.WriteLine("  " + s.userName + " " + s.score);
    }
    // A challenge stores no user stats.
    RythmUsers users = null;
    if (SaveManager.ExistSaveData(RhythmUsersConstants.SAVEFILE)) {
      SaveManager.Load(RhythmUsersConstants.SAVEFILE, out users);
    }
    if (users != null && users.currentUser.HasStats(level)) {
      RythmLevelStats stats = users.currentUser.levelStats[level];
      Console.WriteLine(users.currentUser.name + " on " + level + ": best " + stats.maxPoints + ", times played " + stats.timesPlayed);
    }
  }
}
