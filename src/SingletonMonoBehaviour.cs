using UnityEngine;

/// <summary>
/// The one live T, created on a new GameObject on first use and kept across scene loads.
/// </summary>
public class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour
{
  protected static T _instance;

  public static T instance() {
    if (_instance == null) {
      GameObject owner = new GameObject(typeof(T).Name);
      DontDestroyOnLoad(owner);
      _instance = owner.AddComponent<T>();
    }
    return _instance;
  }
}
