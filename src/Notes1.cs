using UnityEngine;
using Rythm;
using System.Collections.Generic;

/// <summary>
/// One track's notes and rests, in order, and the times at which they are played.
/// </summary>
public class Notes1 : MonoBehaviour
{
  public MPlayer mplayer = new MPlayer();
  private List<Symbol> notes = new List<Symbol>();
  private double bpm;
  private int baseNote;

  public void Load(Symbols symbols) {
    notes.Clear();
    for (int i = 0; i < symbols.Count; i++) {
      if (symbols[i].isPlayed()) {
        notes.Add(symbols[i]);
      }
    }
  }

  public void SetBpm(double bpm, int baseNote) {
    this.bpm = bpm;
    this.baseNote = baseNote;
  }

  /// <summary>
  /// The first note falls countIn seconds after start; each next one follows the previous one's
  /// duration, as MetronomePlayer.GetTimes counts ticks.
  /// </summary>
  public void PlayNotes(double start, double countIn) {
    List<double> times = new List<double>();
    double time = countIn;
    foreach (Symbol s in notes) {
      times.Add(time);
      time += 60.0 / bpm * (baseNote / s.RealDuration);
    }
    mplayer.times = times;
    mplayer.Play(start);
  }

  public void UpdateNotes() {
    mplayer.CalculateCurrentIndex(AudioSettings.dspTime);
  }

  public bool GetNoteHasSound(int i) {
    return notes[i].hasSound();
  }
}
