/*
 * Keeps one level's score table best-first. Each Add re-sorts the list, removes repeated entries
 * and trims it to MAX_ENTRIES.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class RythmHiscores
{
  public string level;
  public List<RythmScore> scores;

  public RythmHiscores() { }
  public RythmHiscores(string level){
    this.level = level;
    scores = new List<RythmScore>();
  }

  public void Add (RythmScore newScore) {
    scores.Add(newScore);
    // Sorts by score in descending order and breaks ties by user name in ascending order.
    scores.Sort(delegate(RythmScore p1, RythmScore p2) {
      int cmp = p2.score.CompareTo(p1.score);
      if (cmp == 0) {
        return p1.userName.CompareTo(p2.userName);
      }
      return cmp;
    });
    RemoveDuplicates();
    RemoveExcess();
  }

  private void RemoveDuplicates () {
    // Equal name-and-score entries end up adjacent after the sort, so comparing neighbours is
    // enough. The list is non-empty because Add has just inserted an entry.
    RythmScore prev = scores[0];
    for (int i = 1; i < scores.Count; i ++) {
      RythmScore s = scores[i];
      if (prev.Equals(s)) {
        scores.Remove(s);
        i--;
      } else {
        prev = s;
      }
    }
  }

  private void RemoveExcess() {
    while (scores.Count > RythmHiscoresConstants.MAX_ENTRIES) {
      scores.RemoveAt(scores.Count - 1);
    }
  }
}
