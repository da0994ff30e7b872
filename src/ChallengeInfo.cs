using System;

/// <summary>
/// A challenge to play: its level text and tempo.
/// </summary>
[Serializable]
public class ChallengeInfo
{
  public long timestamp;
  public string leveldata;
  public float bpm;
}
