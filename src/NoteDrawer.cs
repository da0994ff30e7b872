using UnityEngine;
using Rythm;
using System.Collections.Generic;

/// <summary>
/// Draws one track left to right from its own position, one beat per beatWidth, so that tracks
/// line up. Notes are TextMesh placeholders.
/// </summary>
public class NoteDrawer : MonoBehaviour
{
  public TextMesh notePrefab;
  public Meter meterPrefab;
  public float beatWidth = 1f;
  public Color highlightColor;
  public List<TextMesh> notesList = new List<TextMesh>();
  public bool finished = false;
  private int highlighted = -1;
  private Color highlightedColor;

  public void DrawNotes(Symbols track, Symbols[] allTracks) {
    Vector3 position = transform.position;
    float beats = 0;
    for (int i = 0; i < track.Count; i++) {
      Symbol s = track[i];
      Vector3 at = new Vector3(position.x + beats * beatWidth, position.y, position.z);
      if (s.isMeter()) {
        Meter meter = Instantiate(meterPrefab, at, Quaternion.identity) as Meter;
        meter.SetMeter((int) s.RealDuration, ((SymbolMeter) s).note);
      } else if (s.isPlayed()) {
        TextMesh note = Instantiate(notePrefab, at, Quaternion.identity) as TextMesh;
        note.text = s.type.ToString();
        notesList.Add(note);
        beats += 4 / s.RealDuration;
      }
    }
    finished = true;
  }

  /// <summary>
  /// Colours note i and gives the note highlighted before its own colour back.
  /// </summary>
  public void HighLightCurrent(int i) {
    if (i == highlighted || i < 0) {
      return;
    }
    if (highlighted >= 0) {
      notesList[highlighted].color = highlightedColor;
    }
    highlighted = i;
    highlightedColor = notesList[i].color;
    notesList[i].color = highlightColor;
  }
}
