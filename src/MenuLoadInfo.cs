/*
 * Fills the menu's per-level stats on Start. For each index i of TextTimers it reads level i+1's
 * saved hours, minutes and seconds, attempt count and end flag, as written by GetInfoScene,
 * EnemyController and LevelManager. It shows them as HH:MM:SS, an attempt count and a completion
 * label. TextAttemps and TextEndGame must be at least as long as TextTimers.
 */
using UnityEngine.UI;
using UnityEngine;

public class MenuLoadInfo : MonoBehaviour
{
    public Text[] TextTimers;
    public Text[] TextAttemps;
    public Text[] TextEndGame;    

    void Start()
    {
        for (int i = 0; i < TextTimers.Length; i++)
        {
            string minutes;
            string hour;
            string seconds;
            // Values under 10 get a leading zero: 3 h, 7 min, 5.8 s shows as 03:07:05. Missing
            // keys read as 0, giving 00:00:00.
            if (PlayerPrefs.GetInt("Hour" + (i + 1)) < 10)
            {
                hour = "0" + PlayerPrefs.GetInt("Hour" + (i + 1));
            }
            else
            {
                hour = "" + PlayerPrefs.GetInt("Hour" + (i + 1));
            }

            if (PlayerPrefs.GetInt("Min" + (i + 1)) < 10)
            {
                minutes = "0" + PlayerPrefs.GetInt("Min" + (i + 1));
            }
            else
            {
                minutes = "" + PlayerPrefs.GetInt("Min" + (i + 1));
            }

            // The float seconds are truncated, so 59.6 s shows as 59.
            if ((int)PlayerPrefs.GetFloat("Sec" + (i + 1)) < 10)
            {
                seconds = "0" + (int)PlayerPrefs.GetFloat("Sec" + (i + 1));
            }
            else
            {
                seconds = "" + (int)PlayerPrefs.GetFloat("Sec" + (i + 1));
            }

            TextTimers[i].text = "TIME: " + hour + ":" + minutes + ":" + seconds;
            // A missing "Coun" key reads as 0 attempts.
            TextAttemps[i].text = "ATTEMPTS: " + PlayerPrefs.GetInt("Coun" + (i + 1));

            // LevelManager.EndGame writes 1 here; any other value shows as not finished.
            if (PlayerPrefs.GetInt("End" + (i + 1)) == 1)
            {
                TextEndGame[i].text = "COMPILETED";
            }
            else
            {
                TextEndGame[i].text = "NOT COMPILETED";
            }
        }
    }

    void Update()
    {
    }
}
