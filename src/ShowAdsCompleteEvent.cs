/*
 * Reports that an ad display has completed to AppMetrica, Facebook app events and Adjust, with no
 * parameters. AppMetrica and Facebook get the event name, and Adjust gets its own token. Each call
 * is wrapped separately, so a failure is logged and the next service is still tried.
 */
using UnityEngine;

public class ShowAdsCompleteEvent : IAnalyticEvent
{
    #region IAnalyticEvent implementation

    const string AdjustToken = "ADJUST_TOKEN_SHOW_ADS_COMPLETE";

    public string AdsType;

    public string EventName
    {
        get { return "show_ads_complete"; }
    }

	public void SendEvent()
	{
		try
		{
            AppMetrica.Instance.ReportEvent(EventName);
		}
		catch(System.Exception e)
		{
			UnityEngine.Debug.LogError(this.ToString() + ", " + e.ToString());
		}
		
		try
		{
            FB.AppEvents.LogEvent(EventName, null, null);
		}
		catch(System.Exception e)
		{
			UnityEngine.Debug.LogError(this.ToString() + ", " + e.ToString());
		}
		
		try
		{
            com.adjust.sdk.AdjustEvent adjustEvent = new com.adjust.sdk.AdjustEvent(AdjustToken);
			com.adjust.sdk.Adjust.trackEvent(adjustEvent);
		}
		catch(System.Exception e)
		{
			UnityEngine.Debug.LogError(this.ToString() + ", " + e.ToString());
		}
	}

    #endregion
}
