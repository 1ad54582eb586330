/*
 * Reports that a rewarded video was watched for coins, sent as watch_video to every service.
 * Google Analytics gets category watch_video, action reward and label coins. DevToDev gets target
 * For Coins, and AppMetrica gets target coins. Every call has its own try block, so one service
 * failing only logs an error.
 */
using System;
using System.Collections.Generic;

public class WatchVideoForCoinsEvent : IAnalyticEvent
{
	#region properties
	public string EventName { get { return "watch_video"; } }
	#endregion //properties

	public WatchVideoForCoinsEvent()
	{
	}

	#region IAnalyticEvent_methods
	public void SendEvent()
	{
		try 
		{
			// The category comes from EventName, so it stays in step with the DevToDev and
			// AppMetrica event names.
			EventHitBuilder builder = new EventHitBuilder()
				.SetEventCategory(EventName).SetEventAction("reward").SetEventLabel("coins");
			GoogleAnalyticsV4.getInstance().LogEvent(builder);
		} 
		catch (Exception e) 
		{
			UnityEngine.Debug.LogError(ToString() + ", " + e.ToString());	
		}

		
		try 
		{
			DevToDev.CustomEventParams param = new DevToDev.CustomEventParams();
			param.AddParam("target", "For Coins");
			
			DevToDev.Analytics.CustomEvent(EventName, param);
		} 
		catch (Exception e) 
		{
			UnityEngine.Debug.LogError(ToString() + ", " + e.ToString());
		}


		try 
		{
			Dictionary<string, object> eventParameters = new Dictionary<string, object>();
			eventParameters.Add("target", "coins");
			
			AppMetrica.Instance.ReportEvent(EventName, eventParameters);
		} 
		catch (Exception e) 
		{
			UnityEngine.Debug.LogError(ToString() + ", " + e.ToString());
		}
	}
	#endregion //IAnalyticEvent_methods
}
