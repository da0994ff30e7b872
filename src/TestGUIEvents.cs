using UnityEngine;

/// <summary>
/// The type of GameController1's optional testGUI field; the game calls none of its members.
/// </summary>
public class TestGUIEvents : MonoBehaviour
{
}
