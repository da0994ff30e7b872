using UnityEngine;

/// <summary>
/// Reports challenge scores through the engine's social API.
/// </summary>
public class RhythmLeaderBoard : SingletonMonoBehaviour<RhythmLeaderBoard>
{
  /// <summary>
  /// Reports score on the board of the challenge just played.
  /// </summary>
  public void PutScore(int score) {
    string board = LevelManager.currentLevel;
    Social.ReportScore(score, board, success => Debug.Log("Score " + score + " on " + board + (success ? " reported" : " not reported")));
  }

  /// <summary>
  /// Ends the live instance; true when there was one.
  /// </summary>
  public static bool Dispose() {
    if (_instance == null) {
      return false;
    }
    Destroy(_instance.gameObject);
    _instance = null;
    return true;
  }
}
