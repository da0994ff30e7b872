// Stand-in for the rest of the Unity engine that the game calls: application, saves (PlayerPrefs),
// resources, input, time, maths, text, camera and the social API. Not a rebuild of the engine:
// what the host sets (input, the save folder) and what the game asks for (a scene, quitting, a
// score report) are kept where the host can read them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
  public static class Application {
    public static string loadedLevelName { get; internal set; } = string.Empty;
    public static bool quitRequested { get; internal set; }
    public static string persistentDataPath = Path.Combine(
      Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "unity-standin");

    /// <summary>The version set in the game project's build file.</summary>
    public static string version {
      get {
        foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies()) {
          foreach (AssemblyMetadataAttribute m in a.GetCustomAttributes<AssemblyMetadataAttribute>()) {
            if (m.Key == "ApplicationVersion") {
              return m.Value;
            }
          }
        }
        return string.Empty;
      }
    }

    public static void LoadLevel(string name) {
      // The name changes at once here, before the scene is built; in Unity, loadedLevelName
      // changes only after the level has loaded.
      loadedLevelName = name;
      EngineLoop.pendingScene = name;
    }

    public static void Quit() {
      // Unity closes the player here; this stub only records the request in quitRequested.
      quitRequested = true;
    }
  }

  /// <summary>Kept in a file in Application.persistentDataPath, written on Save.</summary>
  public static class PlayerPrefs {
    private static Dictionary<string, string> values;
    private static string loadedFrom;

    private static Dictionary<string, string> Values {
      get {
        string file = Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");
        if (loadedFrom != file) {
          loadedFrom = file;
          values = new Dictionary<string, string>();
          if (File.Exists(file)) {
            foreach (string line in File.ReadAllLines(file)) {
              string[] pair = line.Split('\t');
              values[pair[0]] = pair[1];
            }
          }
        }
        return values;
      }
    }

    public static bool HasKey(string key) {
      return Values.ContainsKey(key);
    }

    public static int GetInt(string key) {
      return HasKey(key) ? int.Parse(Values[key]) : 0;
    }

    public static void SetInt(string key, int value) {
      Values[key] = value.ToString();
    }

    public static string GetString(string key) {
      return HasKey(key) ? Values[key] : string.Empty;
    }

    public static void SetString(string key, string value) {
      Values[key] = value;
    }

    public static void Save() {
      List<string> lines = new List<string>();
      foreach (KeyValuePair<string, string> pair in Values) {
        lines.Add(pair.Key + "\t" + pair.Value);
      }
      Directory.CreateDirectory(Application.persistentDataPath);
      File.WriteAllLines(loadedFrom, lines);
    }
  }

  public class TextAsset : Object {
    public string text;
  }

  public static class Resources {
    /// <summary>The text file of that name in the Resources folder of the output, or null.</summary>
    public static Object Load(string path) {
      string[] files = Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Resources"), path + ".*");
      return files.Length == 0 ? null : new TextAsset { text = File.ReadAllText(files[0]) };
    }
  }

  public enum KeyCode { Escape, RightArrow, LeftArrow }

  public static class Input {
    private static HashSet<KeyCode> down = new HashSet<KeyCode>();
    private static HashSet<KeyCode> up = new HashSet<KeyCode>();
    public static bool touchSupported;

    /// <summary>For the host: the key goes down in the next frame and up in the one after.</summary>
    public static void Press(KeyCode key) {
      down.Add(key);
    }

    public static bool GetKeyDown(KeyCode key) {
      return down.Contains(key);
    }

    public static bool GetKeyUp(KeyCode key) {
      return up.Contains(key);
    }

    internal static void EndFrame() {
      up = down;
      down = new HashSet<KeyCode>();
    }
  }

  public static class Time {
    public static float time { get; internal set; }
    public static float deltaTime { get; internal set; }
    public static int frameCount { get; internal set; }
  }

  public static class SleepTimeout {
    public const int NeverSleep = -1;
    public const int SystemSetting = -2;
  }

  public static class Screen {
    public static int sleepTimeout = SleepTimeout.SystemSetting;
  }

  public static class Debug {
    public static void Log(object message) {
      Console.WriteLine(message);
    }

    public static void LogError(object message) {
      Console.Error.WriteLine(message);
    }
  }

  public class UnityException : Exception {
    public UnityException(string message) : base(message) {
    }
  }

  public static class Mathf {
    public static int Max(int a, int b) {
      return Math.Max(a, b);
    }

    public static float Max(float a, float b) {
      return Math.Max(a, b);
    }

    public static float Abs(float f) {
      return Math.Abs(f);
    }

    public static float Lerp(float a, float b, float t) {
      return a + (b - a) * Math.Clamp(t, 0f, 1f);
    }
  }

  public struct Vector3 {
    public float x, y, z;

    public Vector3(float x, float y, float z) {
      this.x = x;
      this.y = y;
      this.z = z;
    }

    public override string ToString() {
      return "(" + x.ToString("0.00") + ", " + y.ToString("0.00") + ", " + z.ToString("0.00") + ")";
    }
  }

  public struct Quaternion {
    public static readonly Quaternion identity = new Quaternion();
  }

  public struct Color {
    public float r, g, b, a;

    public Color(float r, float g, float b) {
      this.r = r;
      this.g = g;
      this.b = b;
      a = 1;
    }

    public static Color white {
      get { return new Color(1, 1, 1); }
    }
  }

  public class TextMesh : Component {
    public string text;
    public Color color = Color.white;
  }

  public class Camera : Behaviour {
    public float orthographicSize = 5;

    /// <summary>
    /// Unity gives the first enabled camera tagged MainCamera; this stub gives the first camera on
    /// an active object, whatever its tag or enabled state.
    /// </summary>
    public static Camera main {
      get {
        foreach (GameObject go in EngineLoop.objects) {
          Camera camera = go.GetComponent<Camera>();
          if (camera != null && go.activeSelf) {
            return camera;
          }
        }
        return null;
      }
    }
  }

  /// <summary>The social API: each score reported is kept in reported, and the report succeeds.</summary>
  public static class Social {
    public static readonly List<KeyValuePair<string, long>> reported = new List<KeyValuePair<string, long>>();

    public static void ReportScore(long score, string board, Action<bool> callback) {
      reported.Add(new KeyValuePair<string, long>(board, score));
      callback(true);
    }
  }
}
