/*
 * Passes the url string to Application.OpenURL; Start and Update do nothing.
 */
using UnityEngine;

public class OpenURL : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }

    public void OnOpenURL(string url)
    {
        Application.OpenURL(url);
    }
}
