/*
 * Keeps the last Gameplay to run Awake in a static field returned by GetInstance. It pauses or
 * resumes by setting Time.timeScale to 0 or 1; FreezeTime forwards to the static TimeFreeze.
 */
using UnityEngine;

public class Gameplay : MonoBehaviour
{
    private static Gameplay instance;
    void Awake()
    {
        instance = this;
    }

    public static Gameplay GetInstance()
    {
        return instance;
    }

    public static void TimeFreeze(bool condition)
    {
        if (condition)
            Time.timeScale = 0;
        else
            Time.timeScale = 1;
    }

    public void FreezeTime(bool condition)
    {
        TimeFreeze(condition);
    }
}
