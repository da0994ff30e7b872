/*
 * Fills a static table from the localization resource on the first Localize call; later calls read
 * only the table.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Localized texts, read from the key=value lines of Resources/localization.
/// </summary>
public class SLoc
{
  private static Dictionary<string, string> texts;

  public static string Localize(string key) {
    if (texts == null) {
      texts = new Dictionary<string, string>();
      TextAsset file = Resources.Load("localization") as TextAsset;
      foreach (string line in file.text.Split('\n')) {
        int equals = line.IndexOf('=');
        // A line with no '=', or with '=' as its first character, is skipped; a repeated key keeps
        // its last value.
        if (equals > 0) {
          texts[line.Substring(0, equals).Trim()] = line.Substring(equals + 1).Trim();
        }
      }
    }
    return texts[key];
  }
}
