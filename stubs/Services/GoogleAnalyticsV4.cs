// Plain stand-in for the GoogleAnalyticsV4 service: LogEvent logs the event.
using UnityEngine;

public class GoogleAnalyticsV4
{
    static GoogleAnalyticsV4 instance;
    public static GoogleAnalyticsV4 getInstance() { return instance ?? (instance = new GoogleAnalyticsV4()); }
    public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value)
    {
        Debug.Log("Analytics: " + eventCategory + " / " + eventAction + " / " + eventLabel + " / " + value);
    }
}
