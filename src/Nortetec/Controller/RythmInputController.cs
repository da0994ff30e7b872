using UnityEngine;

namespace Nortetec.Controller
{
  /// <summary>
  /// The rhythm game's on-screen controller: a right and a left button.
  /// </summary>
  public class RythmInputController : JoystickController
  {
    public GameObject leftButton;
    public GameObject rightButton;

    public override void enable() {
      base.enable();
      Listen(rightButton, ButtonType.Right);
      Listen(leftButton, ButtonType.Left);
    }
  }
}
