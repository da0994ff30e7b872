using UnityEngine;

namespace Nortetec.Controller
{
  /// <summary>
  /// An on-screen controller: each press of one of its NGUI buttons counts as ButtonDown on the
  /// frame it came.
  /// </summary>
  public abstract class JoystickController : InputProcess
  {
    private int[] pressedFrame = { -1, -1 };

    protected void Listen(GameObject button, ButtonType type) {
      UIEventListener.Get(button).onPress = (go, pressed) => {
        if (pressed) {
          pressedFrame[(int) type] = Time.frameCount;
        }
      };
    }

    public override bool ButtonDown(ButtonType button) {
      return pressedFrame[(int) button] == Time.frameCount;
    }
  }
}
