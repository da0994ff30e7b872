/*
 * Runs the whole game twice through Program.Main on one saves folder, first with timed key
 * arguments and then leaving with Esc at 9 s, and checks the printed score, hiscores and stats.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class StartTests
{
  [Fact]
  public void StartPlaysLevel1AndASecondRunShowsBothGames() {
    string saves = NewRun.Start();
    StringWriter output = NewRun.CaptureConsole();
    Program.Main(new[] { "R:8.05", "R:9.05", "R:11.05", "R:12.05", "R:13.55", "R:14.05", "R:14.38", "R:14.72",
      "R:15.05", "R:16.05", "L:10.05", "L:12.05", "L:13.05", "L:14.05", "L:15.05", "L:16.05" });
    Assert.Contains("Score: 1600\n", output.ToString());

    NewRun.Start(saves);
    output = NewRun.CaptureConsole();
    Program.Main(new[] { "Esc:9" });
    Assert.True(AudioSettings.dspTime < 9.1);
    Assert.Contains("Scene requested: game_score\nScore: 0\nHiscores of level1:\n  Player 1600\n  Player 0\n", output.ToString());
    Assert.Contains("Player on level1: best 1600, times played 2", output.ToString());
  }
}
