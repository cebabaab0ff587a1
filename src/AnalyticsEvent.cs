using UnityEngine;

/// <summary>
/// Analytics events; there is no analytics service, so they are written to the log.
/// </summary>
public static class AnalyticsEvent
{
    public static void LogItemShowMenuEvent(string menu)
    {
        Debug.Log("Analytics: show menu " + menu);
    }

    public static void LogItemSuccessEvent(string item)
    {
        Debug.Log("Analytics: success " + item);
    }
}
