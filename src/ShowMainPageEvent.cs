/*
 * Records that the main menu page was opened. Google Analytics gets a screen view named Main Menu,
 * and DevToDev and AppMetrica each get an open_page event with name Main Menu. Each of the three
 * reports is isolated in its own try block, so one failing call only logs an error.
 */
using System;
using System.Collections.Generic;

public class ShowMainPageEvent : IAnalyticEvent
{
	#region properties
	public string EventName { get { return "open_page"; } }
	#endregion //properties

	public ShowMainPageEvent()
	{
	}

	#region IAnalyticEvent_methods
	public void SendEvent()
	{
		try 
		{
			GoogleAnalyticsV4.getInstance().LogScreen("Main Menu");
		} 
		catch (Exception e) 
		{
			UnityEngine.Debug.LogError(ToString() + ", " + e.ToString());	
		}
		
		
		try 
		{
			DevToDev.CustomEventParams param = new DevToDev.CustomEventParams();
			param.AddParam("name", "Main Menu");
			
			DevToDev.Analytics.CustomEvent(EventName, param);
		} 
		catch (Exception e) 
		{
			UnityEngine.Debug.LogError(ToString() + ", " + e.ToString());
		}
		
		
		try 
		{
			Dictionary<string, object> eventParameters = new Dictionary<string, object>();
			eventParameters.Add("name", "Main Menu");
			
			AppMetrica.Instance.ReportEvent(EventName, eventParameters);
		} 
		catch (Exception e) 
		{
			UnityEngine.Debug.LogError(ToString() + ", " + e.ToString());
		}
	}
	#endregion //IAnalyticEvent_methods
}
