using System;
using System.Collections.Generic;

/// <summary>
/// Follows a list of times, offsets in seconds from an absolute start.
/// </summary>
public class MPlayer
{
  public List<double> times = new List<double>();
  private double start;
  private int currentIndex = -1;

  public void Play(double absoluteStart) {
    start = absoluteStart;
    currentIndex = -1;
  }

  /// <summary>
  /// Moves on to the last time reached at now; true when that is a later time than before.
  /// </summary>
  public bool CalculateCurrentIndex(double now) {
    int index = currentIndex;
    while (index + 1 < times.Count && now >= start + times[index + 1]) {
      index++;
    }
    bool moved = index != currentIndex;
    currentIndex = index;
    return moved;
  }

  public int GetCurrentIndex() {
    return currentIndex;
  }

  /// <summary>
  /// Signed seconds from the closest time to now (positive when now is later), and its index;
  /// -1 when there are no times.
  /// </summary>
  public double CalculateDiff(double now, out int closest) {
    closest = -1;
    double diff = 0;
    for (int i = 0; i < times.Count; i++) {
      double d = now - (start + times[i]);
      if (closest < 0 || Math.Abs(d) < Math.Abs(diff)) {
        closest = i;
        diff = d;
      }
    }
    return diff;
  }

  public bool hasEnd() {
    return currentIndex >= times.Count - 1;
  }
}
