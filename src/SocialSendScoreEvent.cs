/*
 * Reports that the player posted a score, carrying the integer passed at construction to all three
 * analytics services. Google Analytics receives it as the numeric event value, while DevToDev and
 * AppMetrica receive it as a string under the key score. Each report sits in its own try block, so
 * one failure is logged and skipped.
 */
using System;
using System.Collections.Generic;

public class SocialSendScoreEvent : IAnalyticEvent
{
	#region fields
	private int m_score;
	#endregion //fields
	#region properties
	public string EventName { get { return "social_post_score"; } }
	#endregion //properties

	public SocialSendScoreEvent(int score)
	{
		m_score = score;
	}

	#region IAnalyticEvent_methods
	public void SendEvent()
	{
		try 
		{
			EventHitBuilder builder = new EventHitBuilder().SetEventCategory("score").SetEventAction("post").SetEventValue(m_score);
			GoogleAnalyticsV4.getInstance().LogEvent(builder);
		} 
		catch (Exception e) 
		{
			UnityEngine.Debug.LogError(ToString() + ", " + e.ToString());	
		}
		
		
		try 
		{
			DevToDev.CustomEventParams param = new DevToDev.CustomEventParams();
			// A score of 1500 is sent here as the string "1500".
			param.AddParam("score", m_score.ToString());
			DevToDev.Analytics.CustomEvent("Post Score", param);
		} 
		catch (Exception e) 
		{
			UnityEngine.Debug.LogError(ToString() + ", " + e.ToString());
		}
		
		
		try 
		{
			Dictionary<string, object> eventParameters = new Dictionary<string, object>();
			eventParameters.Add("score", m_score.ToString());
			
			AppMetrica.Instance.ReportEvent(EventName, eventParameters);
		} 
		catch (Exception e) 
		{
			UnityEngine.Debug.LogError(ToString() + ", " + e.ToString());
		}
	}
	#endregion //IAnalyticEvent_methods
}
