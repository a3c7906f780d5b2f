/*
 * Forwards an analytics event name and its JSON payload unchanged to
 * PlatformUtils.ReportEventByFireBase.
 */
using UnityEngine;

/**************************************
 * 
 * FirebaseAnalytics工具
 * 
 **************************************/

public static class FirebaseAnalyticsUtil
{
    public static void SendEvent(string eventName,string json)
    {
        PlatformUtils.ReportEventByFireBase(eventName,json);
    }

  
}
