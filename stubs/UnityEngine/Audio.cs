// Stand-in for the Unity engine's audio: clips hold real sample data, a source records what it
// was given to play and when. Nothing is sent to a sound device.
using System;

namespace UnityEngine
{
  public enum AudioVelocityUpdateMode { Auto, Fixed }

  public static class AudioSettings {
    public static double dspTime { get; internal set; }
  }

  public class AudioClip : Object {
    private float[] data;
    public int samples { get; private set; }
    public int channels { get; private set; }
    public int frequency { get; private set; }

    public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) {
      return new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency,
        data = new float[lengthSamples * channels] };
    }

    public bool GetData(float[] data, int offsetSamples) {
      Array.Copy(this.data, offsetSamples * channels, data, 0, Math.Min(data.Length, this.data.Length - offsetSamples * channels));
      return true;
    }

    public bool SetData(float[] data, int offsetSamples) {
      Array.Copy(data, 0, this.data, offsetSamples * channels, Math.Min(data.Length, this.data.Length - offsetSamples * channels));
      return true;
    }
  }

  public class AudioSource : Behaviour {
    public AudioClip clip;
    public float volume = 1;
    public AudioVelocityUpdateMode velocityUpdateMode;
    /// <summary>The DSP time of the last PlayScheduled, or -1.</summary>
    public double scheduledTime = -1;

    public void PlayScheduled(double time) {
      scheduledTime = time;
    }
  }
}
