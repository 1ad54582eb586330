// Stand-in for the AppMetrica analytics SDK: reports each call as a log line.
using System.Collections.Generic;

public class AppMetrica
{
    public static readonly AppMetrica Instance = new AppMetrica();

    public void ReportEvent(string message)
    {
        Report.Line("AppMetrica", "ReportEvent", message);
    }

    public void ReportEvent(string message, Dictionary<string, object> parameters)
    {
        Report.Line("AppMetrica", "ReportEvent", message + " " + Report.Params(parameters));
    }
}
