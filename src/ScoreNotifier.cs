using UnityEngine;

public enum ScoreType { Excellent, Good, Poor, Bad, Skipped }

/// <summary>
/// Adds up the score and shows each judgement where it was made.
/// </summary>
public class ScoreNotifier : MonoBehaviour
{
  // Points for each ScoreType, in its order.
  private static readonly int[] points = { 100, 50, 20, 0, 0 };
  public int score = 0;

  public void CreateScoreAt(Vector3 position, ScoreType type) {
    score += points[(int) type];
    TextMesh shown = new GameObject(type.ToString()).AddComponent<TextMesh>();
    shown.text = type.ToString();
    shown.transform.position = position;
    Debug.Log(type + " at " + position + ", score " + score);
  }
}
