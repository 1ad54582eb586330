/*
 * Reports an achievement of a given eAchievementType to three analytics services in turn:
 * AppMetrica, Facebook app events and Adjust. The type is fixed at construction. AppMetrica and
 * Facebook receive its enum name under the key "type", while Adjust gets an event built from the
 * event name alone. Each service call sits in its own try block, so an exception from one is
 * logged and the others still run.
 */
using UnityEngine;
using System.Collections.Generic;
public class AchievementsEvent : IAnalyticEvent
{
    eAchievementType m_type;

    public AchievementsEvent(eAchievementType type)
    {
        this.m_type = type;
    }

    #region IAnalyticEvent implementation

    public string EventName
    {
        get { return "Achievement"; }
    }

	/// <summary>
	/// Each failure is logged with this object's ToString and the exception text, then swallowed,
	/// so callers never see it.
	/// </summary>
	public void SendEvent()
	{
		try
		{
            Dictionary<string, object> appMetricaParams = new Dictionary<string, object>();
            appMetricaParams.Add("type", m_type.ToString());
            AppMetrica.Instance.ReportEvent(EventName, appMetricaParams);
		}
		catch(System.Exception e)
		{
			UnityEngine.Debug.LogError(this.ToString() + ", " + e.ToString());
		}
		
		try
		{
			Dictionary<string, object> facebookParams = new Dictionary<string, object>();
            facebookParams["type"] = m_type.ToString();
			FB.AppEvents.LogEvent(EventName, null, facebookParams);
		}
		catch(System.Exception e)
		{
			UnityEngine.Debug.LogError(this.ToString() + ", " + e.ToString());
		}
		
		try
		{
			Dictionary<string, object> adjustParams = new Dictionary<string, object>();
            adjustParams["type"] = m_type.ToString();

			com.adjust.sdk.AdjustEvent adjustEvent = new com.adjust.sdk.AdjustEvent(EventName);
			com.adjust.sdk.Adjust.trackEvent(adjustEvent);
		}
		catch(System.Exception e)
		{
			UnityEngine.Debug.LogError(this.ToString() + ", " + e.ToString());
		}
	}

    #endregion
}
