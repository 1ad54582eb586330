/*
 * Reports a social network login for the network given at construction. Google Analytics gets
 * category social, action login and the network name as label. DevToDev gets a
 * SocialNetworkConnect call, and AppMetrica gets social_login with the network name. A failure in
 * one service is logged and does not stop the others.
 */
using System;
using System.Collections.Generic;

public class SocialOnLoginEvent : IAnalyticEvent
{
	#region fields
	private eSocialNetwork m_network;
	#endregion //fields
	#region properties
	public string EventName { get { return "social_login"; } }
	#endregion //properties

	public SocialOnLoginEvent(eSocialNetwork network)
	{
		m_network = network;
	}

	#region IAnalyticEvent_methods
	public void SendEvent()
	{
		try 
		{
			EventHitBuilder builder = new EventHitBuilder().SetEventCategory("social").SetEventAction("login").SetEventLabel(m_network.ToString());
			GoogleAnalyticsV4.getInstance().LogEvent(builder);
		} 
		catch (Exception e) 
		{
			UnityEngine.Debug.LogError(ToString() + ", " + e.ToString());	
		}
		
		
		try 
		{
			// DevToDev needs its own network enum, so the game value is mapped first: VK becomes
			// Vk, Social becomes GoogleMail, and anything else becomes Facebook.
			DevToDev.SocialNetwork network = AnalyticsEventManager.Instance.GetNetworkType(m_network);
			DevToDev.Analytics.SocialNetworkConnect(network);
		} 
		catch (Exception e) 
		{
			UnityEngine.Debug.LogError(ToString() + ", " + e.ToString());
		}		


		try 
		{
			Dictionary<string, object> eventParameters = new Dictionary<string, object>();
			eventParameters.Add("network", m_network.ToString());
			
			AppMetrica.Instance.ReportEvent(EventName, eventParameters);
		} 
		catch (Exception e) 
		{
			UnityEngine.Debug.LogError(ToString() + ", " + e.ToString());
		}
	}
	#endregion //IAnalyticEvent_methods
}
