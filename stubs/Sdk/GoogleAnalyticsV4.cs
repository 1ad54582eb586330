// Stand-in for the Google Analytics v4 plug-in: reports each hit as a log line.
public class EventHitBuilder
{
    internal string m_category, m_action, m_label;
    internal long? m_value;

    public EventHitBuilder SetEventCategory(string eventCategory)
    {
        m_category = eventCategory;
        return this;
    }

    public EventHitBuilder SetEventAction(string eventAction)
    {
        m_action = eventAction;
        return this;
    }

    public EventHitBuilder SetEventLabel(string eventLabel)
    {
        m_label = eventLabel;
        return this;
    }

    public EventHitBuilder SetEventValue(long eventValue)
    {
        m_value = eventValue;
        return this;
    }
}

public class GoogleAnalyticsV4
{
    static readonly GoogleAnalyticsV4 s_instance = new GoogleAnalyticsV4();

    public static GoogleAnalyticsV4 getInstance()
    {
        return s_instance;
    }

    /// <summary>
    /// This stub only writes the hit to the log; the plug-in sends it to Google Analytics.
    /// </summary>
    public void LogEvent(EventHitBuilder builder)
    {
        Report.Line("GoogleAnalytics", "LogEvent", "category=" + builder.m_category + " action=" + builder.m_action + " label=" + builder.m_label + " value=" + builder.m_value);
    }

    public void LogScreen(string title)
    {
        Report.Line("GoogleAnalytics", "LogScreen", title);
    }
}
