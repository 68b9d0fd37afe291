// Stand-in for Unity Analytics, UnityEngine.Analytics (an analytics service, not rebuilt): custom events are written to the log.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult { Ok }

    public static class Analytics
    {
        public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData = null)
        {
            string data = eventData == null ? "" : " " + string.Join(", ", eventData.Select(kv => kv.Key + "=" + kv.Value));
            Debug.Log("Analytics event: " + customEventName + data);
            return AnalyticsResult.Ok;
        }
    }
}
