/*
 * Builds and plays the metronome tick schedule. SetTempo and SetBpm set the beat count and beat
 * length, and Play must come after them. Play builds the tick times relative to the start, sends
 * them to the shared audio generator unless the mode is Mute, and starts an MPlayer at the
 * absolute start time. UpdateMetronome then checks the MPlayer against the DSP clock each frame to
 * report ticks.
 */
using UnityEngine;
using Rythm;
using System.Collections.Generic;

public class MetronomePlayer : MonoBehaviour
{
  public NotesPlayer player;
  private MPlayer mplayer = new MPlayer();
  private int notes;
  private double duration;
  private int countdown;
  private double bpm;
  private int baseNote;

  public void SetTempo(int notes, int duration) {
    this.notes = notes;
    this.duration = duration;
    countdown = notes;

    // Compound meters are counted in three-eighth beats: 6/8, 9/8 and 12/8 become 2, 3 and 4
    // beats, each with duration 8/3.
    if (notes == 6 && duration == 8) {
      this.notes = 2;
      this.duration = 8.0/3;
      countdown = 2;
    }

    if (notes == 9 && duration == 8) {
      this.notes = 3;
      this.duration = 8.0/3;
      countdown = 3;
    }
    if (notes == 12 && duration == 8) {
      this.notes = 4;
      this.duration = 8.0/3;
      countdown = 4;
    }
  }
  public int GetCountdown() {
    return countdown;
  }

  public void SetBpm(double bpm, int baseNote) {
    this.bpm = bpm;
    this.baseNote = baseNote;
  }

  int totalTicks;
  public double Play (double absoluteStartTime, int totalmeasures) {
    // Adds one measure for the count-in; with 4 beats and 7 measures that gives 32 ticks.
    totalTicks = this.notes * totalmeasures + this.notes;
    List<double> times = GetTimes();
    if (player != null) {
			RhythmSettings.AudioMode audioMode = RhythmSettings.GetAudioMode ();
			switch (audioMode){
			case RhythmSettings.AudioMode.Mute:
				break;
			default:
	    	SingletonMonoBehaviour<RhythmAudioGenerator>.instance().generator.GenerateClip(player.clip, times);
	    	SingletonMonoBehaviour<RhythmAudioGenerator>.instance().generator.PlayClip(absoluteStartTime);
				break;
			}
		}
    mplayer.times = times;
    mplayer.Play(absoluteStartTime);
    // This is the offset of the first tick of the second measure, which is the length of the
    // count-in measure.
    return times[notes];
  }

  public bool UpdateMetronome()
  {
    double absoluteTime = AudioSettings.dspTime;
    return mplayer.CalculateCurrentIndex(absoluteTime);
  }

  private List<double> GetTimes() {
    // At 60 bpm with baseNote 4, 4/4 gives 1 s per beat, while 6/8 (duration 8/3) gives 4 / (8/3)
    // = 1.5 s per beat.
    double beatLength = 60.0/bpm * (baseNote / duration);
    double startTime = 0;
    List<double> list = new List<double>();
    for (int i = 0; i < totalTicks ; i ++) {
      list.Add(startTime);
      startTime += beatLength;
    }
    return list;
  }

  public bool hasEnd() {
    return mplayer.hasEnd();
  }

}
