/*
 * Reports a successful share post on a given social network. Google Analytics gets category
 * success and the network name as label, and DevToDev records a social network post with the fixed
 * text success post. AppMetrica gets social_share with the network name and post set to success.
 * Every service call has its own try block.
 */
using System;
using System.Collections.Generic;

public class SocialSharePostSuccessEvent : IAnalyticEvent
{
	#region fields
	private eSocialNetwork m_network;
	#endregion //fields
	#region properties
	public string EventName { get { return "social_share"; } }
	#endregion //properties

	public SocialSharePostSuccessEvent(eSocialNetwork network)
	{
		m_network = network;
	}

	#region IAnalyticEvent_methods
	public void SendEvent()
	{
		try 
		{
			EventHitBuilder builder = new EventHitBuilder()
				.SetEventCategory("success").SetEventAction("share").SetEventLabel(m_network.ToString());
			GoogleAnalyticsV4.getInstance().LogEvent(builder);
		} 
		catch (Exception e) 
		{
			UnityEngine.Debug.LogError(ToString() + ", " + e.ToString());	
		}
		
		
		try 
		{
			// The mapping goes through AnalyticsEventManager.GetNetworkType, so values other than
			// VK and Social land on Facebook.
			DevToDev.SocialNetwork network = AnalyticsEventManager.Instance.GetNetworkType(m_network);
			DevToDev.Analytics.SocialNetworkPost(network, "success post");
		} 
		catch (Exception e) 
		{
			UnityEngine.Debug.LogError(ToString() + ", " + e.ToString());
		}		


		try 
		{
			Dictionary<string, object> eventParameters = new Dictionary<string, object>();
			eventParameters.Add("network", m_network.ToString());
			eventParameters.Add("post", "success");
			
			AppMetrica.Instance.ReportEvent(EventName, eventParameters);
		} 
		catch (Exception e) 
		{
			UnityEngine.Debug.LogError(ToString() + ", " + e.ToString());
		}
	}
	#endregion //IAnalyticEvent_methods
}
