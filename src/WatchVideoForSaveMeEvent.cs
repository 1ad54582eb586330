/*
 * Reports that a rewarded video was watched for a save-me, using the event name watch_video
 * everywhere. Google Analytics gets action reward with label save me, while DevToDev and
 * AppMetrica both get target Save Me. Each service call is isolated in a try block, so an
 * exception is logged and the remaining services still report.
 */
using System;
using System.Collections.Generic;

public class WatchVideoForSaveMeEvent : IAnalyticEvent
{
	#region properties
	public string EventName { get { return "watch_video"; } }
	#endregion //properties

	public WatchVideoForSaveMeEvent()
	{
	}

	#region IAnalyticEvent_methods
	public void SendEvent()
	{
		try 
		{
			EventHitBuilder builder = new EventHitBuilder().SetEventCategory(EventName).SetEventAction("reward").SetEventLabel("save me");
			GoogleAnalyticsV4.getInstance().LogEvent(builder);
		} 
		catch (Exception e) 
		{
			UnityEngine.Debug.LogError(ToString() + ", " + e.ToString());	
		}

		
		try 
		{
			DevToDev.CustomEventParams param = new DevToDev.CustomEventParams();
			param.AddParam("target", "Save Me");
			
			DevToDev.Analytics.CustomEvent(EventName, param);
		} 
		catch (Exception e) 
		{
			UnityEngine.Debug.LogError(ToString() + ", " + e.ToString());
		}


		try 
		{
			Dictionary<string, object> eventParameters = new Dictionary<string, object>();
			eventParameters.Add("target", "Save Me");
			
			AppMetrica.Instance.ReportEvent(EventName, eventParameters);
		} 
		catch (Exception e) 
		{
			UnityEngine.Debug.LogError(ToString() + ", " + e.ToString());
		}
	}
	#endregion //IAnalyticEvent_methods
}
