// Stand-in for the GoogleAnalyticsV4 plug-in: an event logged is printed, nothing is sent.
using UnityEngine;

public class GoogleAnalyticsV4
{
    public static GoogleAnalyticsV4 instance = new GoogleAnalyticsV4();

    public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value)
    {
        Engine.Print("analytics " + eventCategory + " " + eventAction + " " + eventLabel + " " + value);
    }
}
