using UnityEngine;

namespace Nortetec.Controller
{
  /// <summary>
  /// The keyboard: the right arrow key is Right, the left arrow key is Left.
  /// </summary>
  public class KeyInputProcess : InputProcess
  {
    public override bool ButtonDown(ButtonType button) {
      return Input.GetKeyDown(button == ButtonType.Right ? KeyCode.RightArrow : KeyCode.LeftArrow);
    }
  }
}
