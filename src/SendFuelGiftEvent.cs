/*
 * Reports one fuel-gift send to three analytics services in turn: Google Analytics, DevToDev and
 * AppMetrica, each with its own category, parameter and event name wording. Every service call
 * sits in its own try block, so an exception from one is logged through Unity and the remaining
 * services still receive the event.
 */
using System;
using System.Collections.Generic;

public class SendFuelGiftEvent : IAnalyticEvent
{
	#region properties
	public string EventName { get { return "gift"; } }
	#endregion //properties

	public SendFuelGiftEvent()
	{
	}

	#region IAnalyticEvent_methods
	public void SendEvent()
	{
		try 
		{
			EventHitBuilder builder = new EventHitBuilder().SetEventCategory("fuel").SetEventAction("sended");
			GoogleAnalyticsV4.getInstance().LogEvent(builder);
		} 
		catch (Exception e) 
		{
			// ToString() is not overridden in this class, so the log line names this class.
			UnityEngine.Debug.LogError(ToString() + ", " + e.ToString());	
		}

		

		try 
		{
			DevToDev.CustomEventParams param = new DevToDev.CustomEventParams();
			param.AddParam("type", "fuel");
			param.AddParam("action", "sended");
			
			DevToDev.Analytics.CustomEvent(EventName, param);
		} 
		catch (Exception e) 
		{
			UnityEngine.Debug.LogError(ToString() + ", " + e.ToString());
		}


		try 
		{
			Dictionary<string, object> eventParameters = new Dictionary<string, object>();
			eventParameters.Add("action", "sended");
			
			AppMetrica.Instance.ReportEvent(EventName, eventParameters);
		} 
		catch (Exception e) 
		{
			UnityEngine.Debug.LogError(ToString() + ", " + e.ToString());
		}
	}
	#endregion //IAnalyticEvent_methods
}
