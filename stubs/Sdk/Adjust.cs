// Stand-in for the Adjust SDK: an event with its parameters, reported as a log line when tracked.
using System.Collections.Generic;

namespace com.adjust.sdk
{
    public class AdjustEvent
    {
        internal readonly string m_token;
        internal readonly List<KeyValuePair<string, object>> m_callbackParameters = new List<KeyValuePair<string, object>>();
        internal readonly List<KeyValuePair<string, object>> m_partnerParameters = new List<KeyValuePair<string, object>>();

        public AdjustEvent(string eventToken)
        {
            m_token = eventToken;
        }

        public void addCallbackParameter(string key, string value)
        {
            m_callbackParameters.Add(new KeyValuePair<string, object>(key, value));
        }

        public void addPartnerParameter(string key, string value)
        {
            m_partnerParameters.Add(new KeyValuePair<string, object>(key, value));
        }
    }

    public static class Adjust
    {
        /// <summary>
        /// This stub only writes the token and parameters to the log; the Adjust SDK sends the
        /// event to Adjust's servers.
        /// </summary>
        public static void trackEvent(AdjustEvent adjustEvent)
        {
            Report.Line("Adjust", "trackEvent", adjustEvent.m_token + " callback " + Report.Params(adjustEvent.m_callbackParameters) + " partner " + Report.Params(adjustEvent.m_partnerParameters));
        }
    }
}
