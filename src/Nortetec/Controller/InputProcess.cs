using UnityEngine;

namespace Nortetec.Controller
{
  /// <summary>
  /// The player's input: which button went down this frame.
  /// </summary>
  public abstract class InputProcess : MonoBehaviour
  {
    public enum ButtonType { Right, Left }

    public virtual void enable() {
      gameObject.SetActive(true);
    }

    public abstract bool ButtonDown(ButtonType button);

    /// <summary>
    /// On a touch screen the prefab's T, instantiated; else a K on a new object.
    /// </summary>
    public static InputProcess getInputProcess<T, K>(JoystickController prefab) where T : InputProcess where K : InputProcess {
      if (Input.touchSupported) {
        return (Instantiate(prefab) as JoystickController).GetComponent<T>();
      }
      return new GameObject(typeof(K).Name).AddComponent<K>();
    }
  }
}
