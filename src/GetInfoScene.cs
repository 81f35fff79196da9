/*
 * Keeps a per-scene play-time clock. Start loads the saved seconds, minutes and hours under keys
 * suffixed with NumScen, and Update adds unscaled frame time so pauses still count. OnSaveTime
 * writes the values back for MenuLoadInfo.
 */
using UnityEngine;

public class GetInfoScene : MonoBehaviour
{
    public int NumScen;
    public float seconds;
    public int minutes;
    public int hours;

    void Start()
    {
        seconds = PlayerPrefs.GetFloat("Sec" + NumScen);
        minutes = PlayerPrefs.GetInt("Min" + NumScen);
        hours = PlayerPrefs.GetInt("Hour" + NumScen);
    }

    void Update()
    {
        seconds += Time.unscaledDeltaTime;

        if (seconds >= 60)
        {
            minutes += 1;
            // The fraction past 60 is carried into the next minute.
            seconds -= 60;

            // Minutes roll into hours at 60; hours grow without limit.
            if (minutes >= 60)
            {
                hours += 1;
                minutes = 0;
            }
        }
    }

    public void OnSaveTime()
    {
        PlayerPrefs.SetFloat("Sec" + NumScen, seconds);
        PlayerPrefs.SetInt("Min" + NumScen, minutes);
        PlayerPrefs.SetInt("Hour" + NumScen, hours);
    }
}
