/*
 * Reports an ad display to AppMetrica, Facebook app events and Adjust, with the caller-set AdsType
 * string as the "type" parameter. Each service call sits in its own try block, so a failing
 * service is only logged.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShowAdsEvent : IAnalyticEvent
{
    #region IAnalyticEvent implementation

    const string AdjustToken = "ADJUST_TOKEN_SHOW_ADS";

    const string keyType = "type";

    /// <summary>
    /// Set this before SendEvent, which reads it at send time for all three services.
    /// </summary>
    public string AdsType;

    public string EventName
    {
        get { return "show_ads"; }
    }

	public void SendEvent()
	{
		try
		{
            Dictionary<string, object> appMetricaParams = new Dictionary<string, object>();
            appMetricaParams.Add(keyType, AdsType);
            AppMetrica.Instance.ReportEvent(EventName, appMetricaParams);
		}
		catch(System.Exception e)
		{
			UnityEngine.Debug.LogError(this.ToString() + ", " + e.ToString());
		}
		
		try
		{
			Dictionary<string, object> facebookParams = new Dictionary<string, object>();
			facebookParams.Add(keyType, AdsType);
			FB.AppEvents.LogEvent(EventName, null, facebookParams);
		}
		catch(System.Exception e)
		{
			UnityEngine.Debug.LogError(this.ToString() + ", " + e.ToString());
		}
		
		try
		{
            com.adjust.sdk.AdjustEvent adjustEvent = new com.adjust.sdk.AdjustEvent(AdjustToken);
            // Adjust receives the type both as a callback parameter and as a partner parameter,
            // under the same key the other services use.
            adjustEvent.addCallbackParameter(keyType, AdsType);
            adjustEvent.addPartnerParameter(keyType, AdsType);
			com.adjust.sdk.Adjust.trackEvent(adjustEvent);
		}
		catch(System.Exception e)
		{
			UnityEngine.Debug.LogError(this.ToString() + ", " + e.ToString());
		}
	}

    #endregion
}
