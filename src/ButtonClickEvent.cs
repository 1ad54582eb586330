/*
 * Reports a button click to AppMetrica, Facebook app events and Adjust, with the caller-set
 * TypeClick string as the single "type" parameter. Each service is called in its own try block, so
 * a failing service is logged and does not stop the rest.
 */
using UnityEngine;
using System.Collections.Generic;

public class ButtonClickEvent : IAnalyticEvent
{
    #region IAnalyticEvent implementation

    /// <summary>
    /// Adjust identifies the event by this token, while the other two services use EventName.
    /// </summary>
    const string AdjustToken = "ADJUST_TOKEN_CLICK_BUTTON";

    const string keyType = "type";

    public string TypeClick;

    public string EventName
    {
        get { return "click_button"; }
    }

	public void SendEvent()
	{
		try
		{
            Dictionary<string, object> appMetricaParams = new Dictionary<string, object>();
            appMetricaParams.Add(keyType, TypeClick);
            AppMetrica.Instance.ReportEvent(EventName, appMetricaParams);
		}
		catch(System.Exception e)
		{
			UnityEngine.Debug.LogError(this.ToString() + ", " + e.ToString());
		}
		
		try
		{
			Dictionary<string, object> facebookParams = new Dictionary<string, object>();
			facebookParams.Add(keyType, TypeClick);
			FB.AppEvents.LogEvent(EventName, null, facebookParams);
		}
		catch(System.Exception e)
		{
			UnityEngine.Debug.LogError(this.ToString() + ", " + e.ToString());
		}
		
		try
		{
            com.adjust.sdk.AdjustEvent adjustEvent = new com.adjust.sdk.AdjustEvent(AdjustToken);
            // Adjust receives the type both as a callback parameter and as a partner parameter.
            adjustEvent.addCallbackParameter(keyType, TypeClick);
            adjustEvent.addPartnerParameter(keyType, TypeClick);
			com.adjust.sdk.Adjust.trackEvent(adjustEvent);
		}
		catch(System.Exception e)
		{
			UnityEngine.Debug.LogError(this.ToString() + ", " + e.ToString());
		}
	}

    #endregion
}
