using UnityEngine;

/// <summary>
/// The scene's choice between the keyboard axes and the on-screen joystick; PlayerController copies
/// it each frame.
/// </summary>
public class VarDjoy : MonoBehaviour
{
    public bool isKeyboard;
}
