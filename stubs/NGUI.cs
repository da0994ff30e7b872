// Stand-in for the NGUI plug-in: a label's text, and the listener that hands a button's OnPress
// message on to onPress. Nothing is drawn.
using UnityEngine;

public class UILabel : MonoBehaviour {
  public string text;
}

public class UIEventListener : MonoBehaviour {
  public delegate void BoolDelegate(GameObject go, bool state);
  public BoolDelegate onPress;

  void OnPress(bool isPressed) {
    if (onPress != null) {
      onPress(gameObject, isPressed);
    }
  }

  public static UIEventListener Get(GameObject go) {
    UIEventListener listener = go.GetComponent<UIEventListener>();
    return listener != null ? listener : go.AddComponent<UIEventListener>();
  }
}
