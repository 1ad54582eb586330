/*
 * Reports that a level-up post was shared on a given social network. Google Analytics gets
 * category Level Up with the network name as label, and DevToDev records a social network post
 * with the text Level Up. AppMetrica gets social_share with the network and a fixed level_up
 * entry. Each service has its own try block.
 */
using System;
using System.Collections.Generic;

public class SocialSharePostLevelUpEvent : IAnalyticEvent
{
	#region fields
	private eSocialNetwork m_network;
	#endregion //fields
	#region properties
	public string EventName { get { return "social_share"; } }
	#endregion //properties

	public SocialSharePostLevelUpEvent(eSocialNetwork network)
	{
		m_network = network;
	}

	#region IAnalyticEvent_methods
	public void SendEvent()
	{
		try 
		{
			EventHitBuilder builder = new EventHitBuilder()
				.SetEventCategory("Level Up").SetEventAction("share").SetEventLabel(m_network.ToString());
			GoogleAnalyticsV4.getInstance().LogEvent(builder);
		} 
		catch (Exception e) 
		{
			UnityEngine.Debug.LogError(ToString() + ", " + e.ToString());	
		}
		
		
		try 
		{
			// The game network is converted to DevToDev's enum first, and values other than VK and
			// Social are reported as Facebook.
			DevToDev.SocialNetwork network = AnalyticsEventManager.Instance.GetNetworkType(m_network);
			DevToDev.Analytics.SocialNetworkPost(network, "Level Up");
		} 
		catch (Exception e) 
		{
			UnityEngine.Debug.LogError(ToString() + ", " + e.ToString());
		}		

		
		try 
		{
			Dictionary<string, object> eventParameters = new Dictionary<string, object>();
			eventParameters.Add("network", m_network.ToString());
			eventParameters.Add("level_up", "level up");
			
			AppMetrica.Instance.ReportEvent(EventName, eventParameters);
		} 
		catch (Exception e) 
		{
			UnityEngine.Debug.LogError(ToString() + ", " + e.ToString());
		}
	}
	#endregion //IAnalyticEvent_methods
}
