// Stand-in for the Unity engine's objects, components and frame loop: a plain replacement that
// lets the game's scripts run on .NET, not a rebuild of the engine. The host (the start, and the
// tests) drives it through EngineLoop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
  public class Object {
    public string name;
    internal bool destroyed;

    /// <summary>
    /// Copies only the public fields of this one object's components, plus position and scale, in
    /// this stub; Unity also copies private fields marked for serialization, the rotation and the
    /// object's children.
    /// </summary>
    public static Object Instantiate(Object original) {
      Component component = original as Component;
      GameObject source = component != null ? component.gameObject : (GameObject) original;
      GameObject clone = new GameObject(source.name + "(Clone)");
      clone.SetActive(source.activeSelf);
      clone.transform.position = source.transform.position;
      clone.transform.localScale = source.transform.localScale;
      Object result = clone;
      foreach (Component c in source.components) {
        Component copy = clone.AddComponent(c.GetType());
        // Serialized fields are copied as the engine does; the others keep their initializers.
        foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)) {
          if (!f.IsInitOnly && IsSerialized(f.FieldType)) {
            object value = f.GetValue(c);
            f.SetValue(copy, value is Array ? ((Array) value).Clone() : value);
          }
        }
        if (c == component) {
          result = copy;
        }
      }
      return result;
    }

    /// <summary>
    /// The rotation argument is ignored in this stub; Unity sets the clone's rotation from it.
    /// </summary>
    public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
      Object clone = Instantiate(original);
      (clone is Component ? ((Component) clone).gameObject : (GameObject) clone).transform.position = position;
      return clone;
    }

    private static bool IsSerialized(Type t) {
      return typeof(Object).IsAssignableFrom(t) || t.IsValueType || t == typeof(string)
        || (t.IsArray && IsSerialized(t.GetElementType()));
    }

    /// <summary>
    /// Destruction takes effect at once here, with OnDestroy called on the spot; Unity delays the
    /// actual destruction until after the current Update loop.
    /// </summary>
    public static void Destroy(Object obj) {
      if (obj == null) {
        return;
      }
      GameObject go = obj as GameObject;
      if (go != null) {
        foreach (Component c in go.components.ToArray()) {
          Destroy(c);
        }
        EngineLoop.objects.Remove(go);
      } else {
        Component c = (Component) obj;
        c.gameObject.components.Remove(c);
        EngineLoop.Call(c, "OnDestroy");
      }
      obj.destroyed = true;
    }

    public static void DontDestroyOnLoad(Object target) {
      GameObject go = target as GameObject;
      (go ?? ((Component) target).gameObject).keep = true;
    }

    // As in the engine, a destroyed object compares equal to null.
    public static bool operator ==(Object a, Object b) {
      bool aNull = (object) a == null || a.destroyed;
      bool bNull = (object) b == null || b.destroyed;
      return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
    }

    public static bool operator !=(Object a, Object b) {
      return !(a == b);
    }

    public override bool Equals(object other) {
      return this == other as Object;
    }

    public override int GetHashCode() {
      return base.GetHashCode();
    }
  }

  public class GameObject : Object {
    internal List<Component> components = new List<Component>();
    internal bool keep;
    private bool active = true;
    public Transform transform { get; private set; }

    public GameObject(string name) {
      this.name = name;
      transform = new Transform();
      transform.gameObject = this;
      EngineLoop.objects.Add(this);
    }

    public GameObject gameObject {
      get { return this; }
    }

    public bool activeSelf {
      get { return active; }
    }

    /// <summary>
    /// Only sets the flag in this stub; Unity also calls OnEnable or OnDisable on the object's
    /// behaviours.
    /// </summary>
    public void SetActive(bool value) {
      active = value;
    }

    public T AddComponent<T>() where T : Component {
      return (T) AddComponent(typeof(T));
    }

    internal Component AddComponent(Type type) {
      Component c = (Component) Activator.CreateInstance(type, true);
      c.gameObject = this;
      components.Add(c);
      return c;
    }

    public T GetComponent<T>() where T : Component {
      foreach (Component c in components) {
        if (c is T) {
          return (T) c;
        }
      }
      return null;
    }

    /// <summary>
    /// A component without the method is passed over silently here; by default Unity logs an error
    /// when no component receives the message.
    /// </summary>
    public void SendMessage(string methodName, object value) {
      foreach (Component c in components.ToArray()) {
        EngineLoop.Call(c, methodName, value);
      }
    }
  }

  public class Component : Object {
    public GameObject gameObject { get; internal set; }

    public Transform transform {
      get { return gameObject.transform; }
    }

    public T GetComponent<T>() where T : Component {
      return gameObject.GetComponent<T>();
    }
  }

  public class Transform : Component {
    public Vector3 position;
    public Vector3 localScale = new Vector3(1, 1, 1);
  }

  public class Behaviour : Component {
    public bool enabled = true;
  }

  public class MonoBehaviour : Behaviour {
    internal bool started;

    public Coroutine StartCoroutine(IEnumerator routine) {
      Coroutine coroutine = new Coroutine { owner = this, routine = routine };
      if (coroutine.Step()) {
        EngineLoop.coroutines.Add(coroutine);
      }
      return coroutine;
    }
  }

  public class Coroutine {
    internal MonoBehaviour owner;
    internal IEnumerator routine;
    private int frame;
    private double wake;

    internal bool Due() {
      // Waits here are measured on AudioSettings.dspTime; Unity's WaitForSeconds counts scaled
      // game time.
      return Time.frameCount > frame && AudioSettings.dspTime >= wake;
    }

    // Runs to the next yield: null waits for the next frame, WaitForSeconds for that much time.
    internal bool Step() {
      if (!routine.MoveNext()) {
        return false;
      }
      WaitForSeconds wait = routine.Current as WaitForSeconds;
      frame = Time.frameCount;
      wake = AudioSettings.dspTime + (wait != null ? wait.seconds : 0);
      return true;
    }
  }

  public class WaitForSeconds {
    internal float seconds;

    public WaitForSeconds(float seconds) {
      this.seconds = seconds;
    }
  }

  /// <summary>
  /// The engine's frame loop, driven by the host: Frame runs one frame, sceneLoading is told each
  /// scene that the game asks for, once the old one has ended, so that the host can set it up.
  /// </summary>
  public static class EngineLoop {
    internal static List<GameObject> objects = new List<GameObject>();
    internal static List<Coroutine> coroutines = new List<Coroutine>();
    internal static string pendingScene;
    public static Action<string> sceneLoading;

    public static void Frame(float step) {
      Time.deltaTime = step;
      Time.time += step;
      AudioSettings.dspTime += step;
      List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
      foreach (GameObject go in objects.ToArray()) {
        foreach (Component c in go.components) {
          if (c is MonoBehaviour) {
            behaviours.Add((MonoBehaviour) c);
          }
        }
      }
      foreach (MonoBehaviour b in behaviours) {
        if (!b.started && IsLive(b)) {
          b.started = true;
          Call(b, "Start");
        }
      }
      foreach (MonoBehaviour b in behaviours) {
        if (b.started && IsLive(b)) {
          Call(b, "Update");
        }
      }
      foreach (Coroutine c in coroutines.ToArray()) {
        if (IsLive(c.owner) && c.Due() && !c.Step()) {
          coroutines.Remove(c);
        }
      }
      Input.EndFrame();
      Time.frameCount++;
      if (pendingScene != null) {
        string scene = pendingScene;
        pendingScene = null;
        foreach (GameObject go in objects.ToArray()) {
          if (!go.keep) {
            Object.Destroy(go);
          }
        }
        coroutines.RemoveAll(c => c.owner == null);
        if (sceneLoading != null) {
          sceneLoading(scene);
        }
      }
    }

    /// <summary>
    /// Ends every object and starts the clock, the input and the records again, with the saves
    /// in dataPath: a new run of the game.
    /// </summary>
    public static void Reset(string dataPath) {
      foreach (GameObject go in objects.ToArray()) {
        Object.Destroy(go);
      }
      coroutines.Clear();
      pendingScene = null;
      sceneLoading = null;
      Time.time = 0;
      Time.frameCount = 0;
      AudioSettings.dspTime = 0;
      Application.loadedLevelName = string.Empty;
      Application.quitRequested = false;
      Application.persistentDataPath = dataPath;
      Input.touchSupported = false;
      Social.reported.Clear();
    }

    private static bool IsLive(MonoBehaviour b) {
      return b != null && b.enabled && b.gameObject.activeSelf;
    }

    internal static void Call(Component target, string method, params object[] args) {
      MethodInfo m = target.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
      if (m != null) {
        m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : args, null);
      }
    }
  }
}
