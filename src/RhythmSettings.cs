using UnityEngine;

public class RhythmSettings
{
  public enum AudioMode { Mute, Live, LivePlayback }

  // The key under which the settings menu stores the audio mode.
  public const string AudioModeKey = "AUDIO_MODE";

  public static AudioMode GetAudioMode() {
    if (PlayerPrefs.HasKey(AudioModeKey)) {
      return (AudioMode) PlayerPrefs.GetInt(AudioModeKey);
    }
    return AudioMode.Live;
  }
}
