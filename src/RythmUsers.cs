/*
 * Serializable player data: a list of users with one current user. Each user keeps per-level
 * statistics keyed by level name and records the last level played.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class RythmLevelStats {
  public int maxPoints;
  public int timesPlayed;
}

[Serializable]
public class RythmUser
{
  public string name;
  public string lastLevelPlayed;
  public Dictionary<string, RythmLevelStats> _levelStats;
  /// <summary>
  /// The property creates the dictionary on first use, so callers never see it null even when the
  /// field is null.
  /// </summary>
  public Dictionary<String, RythmLevelStats> levelStats
  {
    get
    {
      if (_levelStats == null)
      {
        _levelStats = new Dictionary<String, RythmLevelStats>();
      }
      return _levelStats;
    }
  }
  public RythmUser () {
    name = "Player";
  }

  public void StoreScore(String level, int score) {
    lastLevelPlayed = level;
    // maxPoints changes only when the score beats the stored maximum; timesPlayed counts every
    // score. Any first score counts as a high score.
    if (IsHighScore(level, score)) {
      if (!levelStats.ContainsKey(level)) {
        levelStats[level] = new RythmLevelStats();
      }
      levelStats[level].maxPoints = score;
    }
    // The entry always exists here: IsHighScore returns true when the level has no stats, so the
    // branch above created it.
    levelStats[level].timesPlayed ++;
  }

  public bool IsHighScore(String level, int score) {
    // With 120 stored, a score of 120 is not a high score but 121 is.
    return !HasStats(level) || levelStats[level].maxPoints < score;
  }

  public bool HasStats(String level) {
    if (level == null) {
      Debug.LogError("level must not be null");
    }
    return levelStats.ContainsKey(level);
  }
}

[Serializable]
public class RythmUsers {
  public List<RythmUser> users;
  public RythmUser currentUser;

  public RythmUsers () {
    users = new List<RythmUser>();
  }
  /// <summary>
  /// Creates one user named "Player", adds it to the list and makes it the current user.
  /// </summary>
  public static RythmUsers CreateDefault() {
    RythmUsers _users = new RythmUsers();
    _users.currentUser = new RythmUser();
    _users.users.Add(_users.currentUser);
    return _users;
  }
}
