/*
 * Reports that a rewarded video was watched for boosters, under the event name watch_video for all
 * three services. Google Analytics uses that name as its category, with action reward and label
 * boosters. DevToDev gets a target parameter, and AppMetrica gets its own target entry. Each
 * service call is wrapped in its own try block, so failures are logged and skipped.
 */
using System;
using System.Collections.Generic;

public class WatchVideoForBoosterEvent : IAnalyticEvent
{
	#region properties
	public string EventName { get { return "watch_video"; } }
	#endregion //properties

	public WatchVideoForBoosterEvent()
	{
	}

	#region IAnalyticEvent_methods
	public void SendEvent()
	{
		try 
		{
			EventHitBuilder builder = new EventHitBuilder()
				.SetEventCategory(EventName).SetEventAction("reward").SetEventLabel("boosters");
			GoogleAnalyticsV4.getInstance().LogEvent(builder);
		} 
		catch (Exception e) 
		{
			UnityEngine.Debug.LogError(ToString() + ", " + e.ToString());	
		}

		
		try 
		{
			DevToDev.CustomEventParams param = new DevToDev.CustomEventParams();
			param.AddParam("target", "boosters");
			
			DevToDev.Analytics.CustomEvent(EventName, param);
		} 
		catch (Exception e) 
		{
			UnityEngine.Debug.LogError(ToString() + ", " + e.ToString());
		}


		try 
		{
			Dictionary<string, object> eventParameters = new Dictionary<string, object>();
			// AppMetrica receives the key "target", as its siblings do, with the value "booster".
			eventParameters.Add("target", "booster");
			
			AppMetrica.Instance.ReportEvent(EventName, eventParameters);
		} 
		catch (Exception e) 
		{
			UnityEngine.Debug.LogError(ToString() + ", " + e.ToString());
		}
	}
	#endregion //IAnalyticEvent_methods
}
