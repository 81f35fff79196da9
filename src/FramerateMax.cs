using UnityEngine;

public class FramerateMax : MonoBehaviour
{
    void Start()
    {
        // A cap on the frame rate, not a guarantee; the platform or vsync can override it.
        Application.targetFrameRate = 60; // Max frame rate
    }
}
