/*
 * Reports a shared social post together with its message text. The network and message come from
 * the constructor and reach every service: they are joined into one Google Analytics label, passed
 * to DevToDev as the post text, and sent as two AppMetrica parameters under social_share. Each
 * call is isolated, so a failure is only logged.
 */
using System;
using System.Collections.Generic;

public class SocialSharePostMessageEvent : IAnalyticEvent
{
	#region fields
	private eSocialNetwork m_network;
	private string m_message;
	#endregion //fields
	#region properties
	public string EventName { get { return "social_share"; } }
	#endregion //properties

	public SocialSharePostMessageEvent(eSocialNetwork network, string message)
	{
		m_network = network;
		m_message = message;
	}

	#region IAnalyticEvent_methods
	public void SendEvent()
	{
		try 
		{
			// The label joins the network name and the message with a colon, so VK with message hi
			// gives VK:hi.
			EventHitBuilder builder = new EventHitBuilder()
				.SetEventCategory("Message").SetEventAction("share").SetEventLabel(m_network.ToString() + ":" + m_message);
			GoogleAnalyticsV4.getInstance().LogEvent(builder);
		} 
		catch (Exception e) 
		{
			UnityEngine.Debug.LogError(ToString() + ", " + e.ToString());	
		}
		
		
		try 
		{
			DevToDev.SocialNetwork network = AnalyticsEventManager.Instance.GetNetworkType(m_network);
			DevToDev.Analytics.SocialNetworkPost(network, m_message);
		} 
		catch (Exception e) 
		{
			UnityEngine.Debug.LogError(ToString() + ", " + e.ToString());
		}		


		try 
		{
			Dictionary<string, object> eventParameters = new Dictionary<string, object>();
			eventParameters.Add("network", m_network.ToString());
			eventParameters.Add("message", m_message);
			
			AppMetrica.Instance.ReportEvent(EventName, eventParameters);
		} 
		catch (Exception e) 
		{
			UnityEngine.Debug.LogError(ToString() + ", " + e.ToString());
		}
	}
	#endregion //IAnalyticEvent_methods
}
