/*
 * Reports the start of the tutorial, with no parameters, to AppMetrica and Facebook app events
 * under the name "tutorial_begin" and to Adjust under its own token. Each call is in its own try
 * block, so a failing service is logged without blocking the rest.
 */
using UnityEngine;

public class TutorialBeginEvent : IAnalyticEvent
{
    #region IAnalyticEvent implementation

    const string AdjustToken = "ADJUST_TOKEN_TUTORIAL_BEGIN";

	public string EventName
    {
        get {return "tutorial_begin"; }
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
