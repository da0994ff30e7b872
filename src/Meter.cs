/*
 * Shows a time signature by writing its two numbers into two text meshes.
 */
using UnityEngine;

public class Meter : MonoBehaviour {

  public TextMesh duration;
  public TextMesh note;

  public void SetMeter(int d, int n) {
    this.duration.text = string.Empty + d;
    this.note.text = string.Empty + n;
  }
}
