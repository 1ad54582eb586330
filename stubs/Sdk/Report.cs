// Shared by the analytics SDK stand-ins: each call is reported as one log line naming the
// service, the event and every parameter.
using System.Collections.Generic;
using System.Linq;

internal static class Report
{
    internal static string Params(IEnumerable<KeyValuePair<string, object>> parameters)
    {
        if (parameters == null)
            return "{}";
        return "{" + string.Join(", ", parameters.Select(p => p.Key + "=" + (p.Value ?? "null"))) + "}";
    }

    internal static void Line(string service, string call, string details)
    {
        UnityEngine.Debug.Log(service + " " + call + ": " + details);
    }
}
