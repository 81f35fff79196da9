using UnityEngine.Audio;
using UnityEngine;

public static class ExtensionMethods
{
    /// <summary>
    /// ExtensionMethods.Remap ()
    /// translate between value range
    /// </summary>
    public static float Remap(this float value, float from1, float to1, float from2, float to2)
    {
        // Linear mapping; example Remap(15, 0, 30, 8000, 1100) = 4550. If from1 equals to1 it
        // divides by zero. The result is not clamped.
        return (value - from1) / (to1 - from1) * (to2 - from2) + from2;
    }
}
