using UnityEngine;

/// <summary>
/// Remembers the version that was installed first.
/// </summary>
public class VersionChecker
{
  public const string VersionKey = "VERSION_WHEN_INSTALLED";

  public static void StoreCurrentVersionIfNew() {
    if (!PlayerPrefs.HasKey(VersionKey)) {
      PlayerPrefs.SetString(VersionKey, Application.version);
      PlayerPrefs.Save();
    }
  }

  /// <summary>
  /// Compares dotted numbers part by part, so 1.3 is older than 1.20.
  /// </summary>
  public static bool IsVersionWhenInstalledNewerThan(string version) {
    string[] installed = PlayerPrefs.GetString(VersionKey).Split('.');
    string[] other = version.Split('.');
    for (int i = 0; i < Mathf.Max(installed.Length, other.Length); i++) {
      int a = i < installed.Length ? int.Parse(installed[i]) : 0;
      int b = i < other.Length ? int.Parse(other[i]) : 0;
      if (a != b) {
        return a > b;
      }
    }
    return false;
  }
}
