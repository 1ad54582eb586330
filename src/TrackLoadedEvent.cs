/*
 * Reports that a track has loaded to AppMetrica, Facebook app events and Adjust, sending the Track
 * enum's name under the key "track". Each service is called in its own try block, so an exception
 * from one is logged and the others still run.
 */
using UnityEngine;
using System.Collections.Generic;

public class TrackLoadedEvent : IAnalyticEvent
{
    #region IAnalyticEvent implementation

    const string AdjustToken = "ADJUST_TOKEN_TRACK_LOADED";

    const string keyTrack = "track";

    /// <summary>
    /// Set this before SendEvent; its enum name, taken from ToString, is the value sent to every
    /// service.
    /// </summary>
    public OnTheRunEnvironment.Environments Track;

    public string EventName
    {
        get { return "track_loaded"; }
    }

	public void SendEvent()
	{
		try
		{
            Dictionary<string, object> appMetricaParams = new Dictionary<string, object>();
            appMetricaParams.Add(keyTrack, Track.ToString());
            AppMetrica.Instance.ReportEvent(EventName, appMetricaParams);
		}
		catch(System.Exception e)
		{
			UnityEngine.Debug.LogError(this.ToString() + ", " + e.ToString());
		}
		
		try
		{
			Dictionary<string, object> facebookParams = new Dictionary<string, object>();
            facebookParams.Add(keyTrack, Track.ToString());
			FB.AppEvents.LogEvent(EventName, null, facebookParams);
		}
		catch(System.Exception e)
		{
			UnityEngine.Debug.LogError(this.ToString() + ", " + e.ToString());
		}
		
		try
		{
            com.adjust.sdk.AdjustEvent adjustEvent = new com.adjust.sdk.AdjustEvent(AdjustToken);
            // Adjust receives the track both as a callback parameter and as a partner parameter.
            adjustEvent.addCallbackParameter(keyTrack, Track.ToString());
            adjustEvent.addPartnerParameter(keyTrack, Track.ToString());
			com.adjust.sdk.Adjust.trackEvent(adjustEvent);
		}
		catch(System.Exception e)
		{
			UnityEngine.Debug.LogError(this.ToString() + ", " + e.ToString());
		}
	}

    #endregion
}
