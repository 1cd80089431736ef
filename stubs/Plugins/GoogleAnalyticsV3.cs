// Stand-in for the Google Analytics plugin's scene object: it prints what it would record.
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour
{
    public void StartSession()
    {
        Debug.Log("GoogleAnalytics: session started");
    }

    public void StopSession()
    {
        Debug.Log("GoogleAnalytics: session stopped");
    }

    public void LogScreen(string title)
    {
        Debug.Log("GoogleAnalytics: screen \"" + title + "\"");
    }
}
