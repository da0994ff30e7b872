using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Plays the metronome: one clip built from the tick, on this object's AudioSource.
/// </summary>
public class RhythmAudioGenerator : SingletonMonoBehaviour<RhythmAudioGenerator>
{
  private ClipGenerator _generator;

  public ClipGenerator generator {
    get {
      if (_generator == null) {
        _generator = new ClipGenerator(gameObject.AddComponent<AudioSource>());
      }
      return _generator;
    }
  }
}

public class ClipGenerator
{
  private AudioSource source;
  private AudioClip clip;

  public ClipGenerator(AudioSource source) {
    this.source = source;
  }

  /// <summary>
  /// One clip with the tick's samples added in at each time (seconds from the clip's start).
  /// </summary>
  public void GenerateClip(AudioClip tick, List<double> times) {
    int channels = tick.channels;
    float[] tickData = new float[tick.samples * channels];
    tick.GetData(tickData, 0);
    int length = (int) Math.Round(times[times.Count - 1] * tick.frequency) + tick.samples;
    float[] data = new float[length * channels];
    foreach (double time in times) {
      int offset = (int) Math.Round(time * tick.frequency) * channels;
      for (int i = 0; i < tickData.Length; i++) {
        data[offset + i] += tickData[i];
      }
    }
    clip = AudioClip.Create("metronome", length, channels, tick.frequency, false);
    clip.SetData(data, 0);
  }

  public void PlayClip(double absoluteStart) {
    source.clip = clip;
    source.PlayScheduled(absoluteStart);
  }
}
