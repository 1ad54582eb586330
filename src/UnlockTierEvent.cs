/*
 * Reports a tier unlock under the event name unlock, carrying the tier number from the
 * constructor. Google Analytics receives the number as the event value, DevToDev as an id
 * parameter beside type tier, and AppMetrica as an id string. Each of the three calls catches and
 * logs its own exceptions.
 */
using System;
using System.Collections.Generic;

public class UnlockTierEvent : IAnalyticEvent
{
	#region fields
	private int m_tierId = 0;
	#endregion //fields
	#region properties
	public string EventName { get { return "unlock"; } }
	#endregion //properties

	public UnlockTierEvent(int tier)
	{
		m_tierId = tier;
	}

	#region IAnalyticEvent_methods
	public void SendEvent()
	{
		try 
		{
			EventHitBuilder builder = new EventHitBuilder().SetEventCategory("tier").SetEventAction(EventName).SetEventValue(m_tierId);
			GoogleAnalyticsV4.getInstance().LogEvent(builder);
		} 
		catch (Exception e) 
		{
			UnityEngine.Debug.LogError(ToString() + ", " + e.ToString());	
		}

		
		try 
		{
			DevToDev.CustomEventParams param = new DevToDev.CustomEventParams();
			param.AddParam("type", "tier");
			param.AddParam("id", m_tierId);
			
			DevToDev.Analytics.CustomEvent(EventName, param);
		} 
		catch (Exception e) 
		{
			UnityEngine.Debug.LogError(ToString() + ", " + e.ToString());
		}

		try 
		{
			Dictionary<string, object> eventParameters = new Dictionary<string, object>();
			eventParameters.Add("type", "tier");
			// AppMetrica gets the id as text, so tier 3 is sent as "3", while DevToDev's AddParam
			// receives the int itself.
			eventParameters.Add("id", m_tierId.ToString());
			
			AppMetrica.Instance.ReportEvent(EventName, eventParameters);
		} 
		catch (Exception e) 
		{
			UnityEngine.Debug.LogError(ToString() + ", " + e.ToString());
		}	
	}
	#endregion //IAnalyticEvent_methods
}
