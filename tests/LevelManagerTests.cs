using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using Nortetec;
using UnityEngine;
using Xunit;

public class LevelManagerTests
{
  [Fact]
  public void EndLevelKeepsHiscoresAndStatsForTheNextRun() {
    string saves = NewRun.Start();
    // Scores 0 to 59 and then a second 59 make 61 results; the table is expected to hold 50, from
    // 59 down to 10, so the repeated 59 takes no second place and 0 to 9 fall off.
    for (int score = 0; score < 60; score++) {
      LevelManager.EndLevel(score);
    }
    LevelManager.EndLevel(59);
    Assert.Equal("game_score", Application.loadedLevelName);

    // The second run on the same folder clears the engine and LevelManager's users, so the checks
    // below read only what was written to disk.
    NewRun.Start(saves);
    RythmHiscores table;
    SaveManager.Load("level1" + RythmHiscoresConstants.saveName, out table);
    Assert.Equal(50, table.scores.Count);
    Assert.Equal(new[] { 59, 58, 10 }, new[] { table.scores[0].score, table.scores[1].score, table.scores[49].score });
    RythmUsers users = LevelManager.GetUsers();
    Assert.Same(users.users[0], users.currentUser);
    Assert.Equal(59, users.currentUser.levelStats["level1"].maxPoints);
  }

  [Fact]
  public void ChallengeScoreGoesToTheLeaderboard() {
    NewRun.Start();
    LevelManager.LoadChallenge(new ChallengeInfo { timestamp = 7, leveldata = "m4/4|n4|", bpm = 90 });
    Assert.Equal("game", Application.loadedLevelName);
    Assert.Equal("m4/4|n4|", LevelManager.GetLevelData());
    LevelManager.EndLevel(120);
    Assert.Equal("onlineScores_menu", Application.loadedLevelName);
    // The leaderboard name is built from the challenge's timestamp, 7 giving Challenge7, and
    // exactly one report is expected.
    Assert.Equal(new KeyValuePair<string, long>("Challenge7", 120), Assert.Single(Social.reported));
  }

  [Theory]
  [InlineData(null, 1)] // installed first now: this build, newer than 1.20
  [InlineData("1.3", 0)] // 1.3 is older than 1.20
  public void EveryFourthGameShowsAnAdWhenAdsAreUsed(string installedFirst, int adsShown) {
    NewRun.Start();
    if (installedFirst != null) {
      PlayerPrefs.SetString(VersionChecker.VersionKey, installedFirst);
    }
    StringWriter log = NewRun.CaptureConsole();
    AppConfig.Init();
    for (int game = 0; game < 4; game++) {
      LevelManager.LoadGame();
      LevelManager.EndLevel(0);
      // One frame runs after each of the four games; when ads are used, one ad is expected over
      // the four.
      EngineLoop.Frame(Program.Step);
    }
    EngineLoop.Frame(Program.Step); // a shown ad is not shown again
    Assert.Equal(adsShown, Regex.Matches(log.ToString(), "shown, keywords: music\\|rhythm\\|game\n").Count);
  }

  [Fact]
  public void EachMenuRequestsItsSceneAndExitQuits() {
    NewRun.Start();
    Dictionary<string, Action> menus = new Dictionary<string, Action> {
      { "game", LevelManager.LoadGame }, { "main_menu", LevelManager.LoadMainMenu },
      { "onlineScores_menu", LevelManager.LoadChallengeMenu }, { "rate_menu", LevelManager.LoadRateMenu },
      { "settings_menu", LevelManager.LoadSettings }, { "game_score", LevelManager.LoadGameScore },
      { "select_levelngui", LevelManager.LoadSelectLevel }, { "select_user", LevelManager.LoadSelectUser } };
    foreach (KeyValuePair<string, Action> menu in menus) {
      menu.Value();
      Assert.Equal(menu.Key, Application.loadedLevelName);
    }
    LevelManager.ExitGame();
    Assert.True(Application.quitRequested);
  }
}
