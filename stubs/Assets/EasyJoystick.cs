// Stand-in for the third-party on-screen joystick asset: pressed while the Horizontal and
// Vertical axes are not both zero.
using UnityEngine;

public class EasyJoystick : MonoBehaviour
{
    public bool IsPressed() => Input.GetAxis("Horizontal") != 0 || Input.GetAxis("Vertical") != 0;

    public Vector3 MoveInput() => new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical"));
}
