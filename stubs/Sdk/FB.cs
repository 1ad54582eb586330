// Stand-in for the Facebook SDK's app events: reports each call as a log line.
using System.Collections.Generic;

public static class FB
{
    public static class AppEvents
    {
        public static void LogEvent(string logEvent, float? valueToSum = null, Dictionary<string, object> parameters = null)
        {
            Report.Line("Facebook", "LogEvent", logEvent + " valueToSum=" + (valueToSum.HasValue ? valueToSum.ToString() : "null") + " " + Report.Params(parameters));
        }
    }
}
