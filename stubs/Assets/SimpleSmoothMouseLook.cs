// Stand-in for the third-party mouse-look asset: on the player's body it turns the body and its
// first child, the camera pivot, through PlayerMotor.
using UnityEngine;

public class SimpleSmoothMouseLook : MonoBehaviour
{
    void Update()
    {
        PlayerMotor.UpdateAxis();
        PlayerMotor.RotateTransform(transform, transform.GetChild(0));
    }
}
