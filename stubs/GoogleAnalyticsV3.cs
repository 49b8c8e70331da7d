// A plain stand-in for GoogleAnalyticsV3, Google's analytics plugin for Unity: the four members that
// Plugin calls. Each hit is printed as one "analytics: …" line and kept in hits for tests to read;
// nothing is sent anywhere.
using System.Collections.Generic;
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour
{
    public List<string> hits = new List<string>();

    public void StartSession()
    {
        Hit("session start");
    }

    public void StopSession()
    {
        Hit("session stop");
    }

    public void LogScreen(string title)
    {
        Hit("screen " + title);
    }

    public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value)
    {
        Hit("event " + eventCategory + "/" + eventAction + "/" + eventLabel + " " + value);
    }

    private void Hit(string hit)
    {
        hits.Add(hit);
        Debug.Log("analytics: " + hit);
    }
}
