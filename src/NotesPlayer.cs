using UnityEngine;

/// <summary>
/// Holds the metronome's tick.
/// </summary>
public class NotesPlayer : MonoBehaviour
{
  public AudioClip clip;
}
