/*
 * Reports that the player invited a friend through a given social network. The network's enum name
 * goes out as the Google Analytics label, as a DevToDev parameter beside action invite under the
 * custom event social, and as the only AppMetrica parameter under social_invite. Each service call
 * is isolated in its own try block.
 */
using System;
using System.Collections.Generic;

public class SocialOnInviteFriendEvent : IAnalyticEvent
{
	#region fields
	private eSocialNetwork m_network;
	#endregion //fields
	#region properties
	public string EventName { get { return "social_invite"; } }
	#endregion //properties

	public SocialOnInviteFriendEvent(eSocialNetwork network)
	{
		m_network = network;
	}

	#region IAnalyticEvent_methods
	public void SendEvent()
	{
		try 
		{
			// ToString on the enum gives its member name, so VK becomes the label VK.
			EventHitBuilder builder = new EventHitBuilder().SetEventCategory("social").SetEventAction("invite friend").SetEventLabel(m_network.ToString());
			GoogleAnalyticsV4.getInstance().LogEvent(builder);
		} 
		catch (Exception e) 
		{
			UnityEngine.Debug.LogError(ToString() + ", " + e.ToString());	
		}
		
		
		try 
		{
			DevToDev.CustomEventParams param = new DevToDev.CustomEventParams();
			param.AddParam("action", "invite");
			param.AddParam("network", m_network.ToString());
			
			DevToDev.Analytics.CustomEvent("social", param);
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
