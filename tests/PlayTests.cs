/*
 * Plays level1 and a one-track challenge frame by frame through Program and NewRun with timed key
 * or touch presses, then checks the count-in, scores, score positioner and logged rating of each
 * note. Other tests drive the timing parts alone: MPlayer's note index and offsets, the
 * metronome's beats in 6/8, and the generator mixing a tick into one clip.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Nortetec.Controller;
using UnityEngine;
using Xunit;

public class PlayTests
{
  // level1's first note falls at 8.05 s: the count-in starts 4 s after the scene's third frame.
  [Fact]
  public void PlaysLevelFromCountInToEndOfLevel() {
    NewRun.Start();
    GameController1[] game = NewRun.WithGameScene();
    StringWriter log = NewRun.CaptureConsole();
    LevelManager.LoadGame();
    // On time, late, on the rest, later; then no more presses.
    List<KeyValuePair<double, KeyCode>> presses = new List<KeyValuePair<double, KeyCode>> {
      new(8.05, KeyCode.RightArrow), new(9.15, KeyCode.RightArrow), new(10.05, KeyCode.RightArrow), new(11.25, KeyCode.RightArrow) };
    NewRun.RunTo(7.1, presses);
    Assert.Equal("1", game[0].countdownLabel.text);
    AudioSource metronome = RhythmAudioGenerator.instance().GetComponent<AudioSource>();
    Assert.Equal(4 + 3 * Program.Step, metronome.scheduledTime, 4);
    NewRun.RunTo(8.05, presses);
    // Assert.True with == is used because the stub makes a destroyed object equal to null, while
    // Assert.Null would still see the live reference.
    Assert.True(game[0].countdownLabel == null);
    Assert.True(game[0].liveSoundPlayer[0].GetComponent<AudioSource>().volume > 0.5f);
    Program.Play(presses);
    Assert.Equal("game_score", Application.loadedLevelName);
    Assert.Equal(100 + 50 + 0 + 20, game[0].scoreNotifier.score);
    Assert.Equal(game[0].scoreNotifier.score, LevelManager.currentScore);
    // The score positioner follows the closest note: the second track's last at the end.
    Assert.Equal(-0.6f, game[0].scorePositioner.transform.position.y, 3);
    // Every note passed without a press but each track's last; no rest, no tied note.
    Assert.Equal(new[] { 1, 1, 1, 1, 12 }, new[] { "Excellent", "Good", "Bad", "Poor", "Skipped" }
      .Select(type => Regex.Matches(log.ToString(), type + " at").Count));
  }

  [Fact]
  public void TouchControllerScoresEachTrackAndHidesAnUnusedLeftButton() {
    NewRun.Start();
    Input.touchSupported = true;
    GameController1[] game = NewRun.WithGameScene();
    LevelManager.LoadGame();
    List<KeyValuePair<double, KeyCode>> noKeys = new List<KeyValuePair<double, KeyCode>>();
    // RunTo stops one step short of the note and the press is sent between frames; the next Frame
    // adds a step to dspTime before Update runs, so the press is read at 8.05 itself.
    NewRun.RunTo(8.05 - Program.Step, noKeys);
    RythmInputController controller = (RythmInputController) game[0].controllerPrefab;
    controller.rightButton.SendMessage("OnPress", true);
    NewRun.RunTo(10.05 - Program.Step, noKeys);
    controller.leftButton.SendMessage("OnPress", true);
    Program.Frame(noKeys);
    // Two presses, each at its note's time, are expected to give 200.
    Assert.Equal(200, game[0].scoreNotifier.score);
    Assert.True(controller.leftButton.activeSelf);

    NewRun.Start();
    Input.touchSupported = true;
    game = NewRun.WithGameScene();
    LevelManager.LoadChallenge(new ChallengeInfo { leveldata = "m4/4|n4|", bpm = 60 });
    NewRun.RunTo(0.05, noKeys);
    // The challenge has a single track, so its left button is expected to be hidden.
    Assert.False(((RythmInputController) game[0].controllerPrefab).leftButton.activeSelf);
  }

  [Fact]
  public void MPlayerMovesOnToLaterTimesAndFindsTheClosest() {
    MPlayer player = new MPlayer { times = new List<double> { 0, 1, 2 } };
    player.Play(10);
    Assert.True(player.CalculateCurrentIndex(10));
    Assert.False(player.CalculateCurrentIndex(10.5));
    Assert.Equal(0, player.GetCurrentIndex());
    Assert.False(player.hasEnd());
    int closest;
    // Play(10) puts the times at 10, 11 and 12: a press at 10.8 is 0.2 s before 11, giving −0.2,
    // and one at 12.3 is 0.3 s after 12.
    Assert.Equal(-0.2, player.CalculateDiff(10.8, out closest), 6);
    Assert.Equal(1, closest);
    Assert.Equal(0.3, player.CalculateDiff(12.3, out closest), 6);
    Assert.Equal(2, closest);
    Assert.True(player.CalculateCurrentIndex(12.3));
    Assert.True(player.hasEnd());
  }

  [Fact]
  public void MetronomeCountsSixEightInDottedBeats() {
    NewRun.Start();
    MetronomePlayer metronome = new GameObject("metronome").AddComponent<MetronomePlayer>();
    metronome.SetTempo(6, 8);
    metronome.SetBpm(60, 4);
    Assert.Equal(2, metronome.GetCountdown());
    // In 6/8 the beat is a dotted quarter, 1.5 s at 60 quarters a minute, so two beats from time 0
    // end at 3.0.
    Assert.Equal(3.0, metronome.Play(0, 2), 6);
  }

  [Fact]
  public void MetronomeClipAddsTheTickInAtEachTime() {
    NewRun.Start();
    AudioClip tick = AudioClip.Create("tick", 2, 1, 4, false);
    tick.SetData(new[] { 1f, 0.5f }, 0);
    RhythmAudioGenerator audio = RhythmAudioGenerator.instance();
    audio.generator.GenerateClip(tick, new List<double> { 0, 0.25, 1 });
    audio.generator.PlayClip(7);
    AudioSource source = audio.GetComponent<AudioSource>();
    float[] data = new float[source.clip.samples];
    source.clip.GetData(data, 0);
    // At 4 samples a second the times 0, 0.25 and 1 fall on samples 0, 1 and 4, so the two-sample
    // tick overlaps itself at sample 1 (0.5 + 1 = 1.5) and the clip runs to sample 5.
    Assert.Equal(new[] { 1f, 1.5f, 0.5f, 0, 1, 0.5f }, data);
    Assert.Equal(7, source.scheduledTime);
  }
}
