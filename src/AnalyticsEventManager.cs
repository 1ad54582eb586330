/// <summary>
/// Dispatches analytics events by calling SendEvent on each non-null event, and maps the game's
/// social network values to DevToDev ones.
/// </summary>
public class AnalyticsEventManager : Singleton<AnalyticsEventManager>
{
	public AnalyticsEventManager()
	{
	}

	public void EventFire(IAnalyticEvent aEvent)
	{
		if (aEvent == null)
			return;

		aEvent.SendEvent();
	}

	public DevToDev.SocialNetwork GetNetworkType(eSocialNetwork socialNetwork)
	{
		// Any value other than VK or Social stays Facebook.
		DevToDev.SocialNetwork network = DevToDev.SocialNetwork.Facebook;		
	
		switch(socialNetwork)
		{
		case eSocialNetwork.VK:
			network = DevToDev.SocialNetwork.Vk;
			break;

		case eSocialNetwork.Social:
			network = DevToDev.SocialNetwork.GoogleMail;
			break;
		}

		return network;
	}
}
