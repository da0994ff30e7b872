/*
 * Defines a serializable score entry that is equal to another when both user name and score match.
 * It also holds constants for the hiscore file suffix, the table size limit and the users save
 * file.
 */
using System;
[Serializable]
public class RythmScore
{
  public string userName;
  public int score;

  public RythmScore() {
    this.userName = string.Empty;
    this.score = 0;
  }

  public RythmScore(string n, int s) {
    this.userName = n;
    this.score = s;
  }
  public bool Equals(RythmScore other) {
    return this.userName.Equals(other.userName) && this.score == other.score;
  }
}



public class RythmHiscoresConstants
{
  public const string saveName = "_hiscore.save";
  public const int MAX_ENTRIES = 50;
}

public class RhythmUsersConstants
{
  public const string SAVEFILE = "users.save";
}
