/*
 * Records an opening of the Spin page: a Google Analytics screen view called Spin, then an
 * open_page event carrying name Spin to DevToDev and to AppMetrica. Three separate try blocks keep
 * an exception in one service from skipping the ones after it, and each failure is only logged.
 */
using System;
using System.Collections.Generic;

public class ShowSpinPageEvent : IAnalyticEvent
{
	#region properties
	public string EventName { get { return "open_page"; } }
	#endregion //properties

	public ShowSpinPageEvent()
	{
	}

	#region IAnalyticEvent_methods
	public void SendEvent()
	{
		try 
		{
			GoogleAnalyticsV4.getInstance().LogScreen("Spin");
		} 
		catch (Exception e) 
		{
			UnityEngine.Debug.LogError(ToString()+ ", " + e.ToString());	
		}
		
		
		try 
		{
			DevToDev.CustomEventParams param = new DevToDev.CustomEventParams();
			param.AddParam("name", "Spin");
			
			DevToDev.Analytics.CustomEvent(EventName, param);
		} 
		catch (Exception e) 
		{
			UnityEngine.Debug.LogError(ToString() + ", " + e.ToString());
		}
		
		

		try 
		{
			Dictionary<string, object> eventParameters = new Dictionary<string, object>();
			eventParameters.Add("name", "Spin");
			
			AppMetrica.Instance.ReportEvent(EventName, eventParameters);
		} 
		catch (Exception e) 
		{
			UnityEngine.Debug.LogError(ToString() + ", " + e.ToString());
		}
	}
	#endregion //IAnalyticEvent_methods
}
