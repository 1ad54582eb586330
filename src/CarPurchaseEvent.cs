/*
 * Reports a car purchase to AppMetrica, Facebook app events and Adjust, using the car id, currency
 * type and price the caller sets on the public fields. All three values are sent as strings under
 * the keys car, currency and price, and the enums are sent by their names. Each service is called
 * in its own try block, so an exception from one is logged and the remaining services are still
 * tried.
 */
using UnityEngine;
using System.Collections.Generic;

public class CarPurchaseEvent : IAnalyticEvent
{
    #region IAnalyticEvent implementation

    /// <summary>
    /// Adjust looks up this event by the token, not by EventName.
    /// </summary>
    const string AdjustToken = "ADJUST_TOKEN_CAR_PURCHASED";

    const string keyCar = "car";

    const string keyCurrency = "currency";

    const string keyPrice = "price";

    /// <summary>
    /// These fields are read only when SendEvent runs, so they must be set before calling it.
    /// </summary>
    public PriceData.CurrencyType Currency;

    public float Price;

    public OnTheRunGameplay.CarId CarId;

    public string EventName
    {
        get { return "car_purchased"; }
    }

	public void SendEvent()
	{
		try
		{
            Dictionary<string, object> appMetricaParams = new Dictionary<string, object>();
            appMetricaParams.Add(keyCar, CarId.ToString());
            appMetricaParams.Add(keyCurrency, Currency.ToString());
            // The price is written in the invariant culture, so 2.5 is sent as "2.5" on every device.
            appMetricaParams.Add(keyPrice, Price.ToString(System.Globalization.CultureInfo.InvariantCulture));
            AppMetrica.Instance.ReportEvent(EventName, appMetricaParams);
		}
		catch(System.Exception e)
		{
			UnityEngine.Debug.LogError(this.ToString() + ", " + e.ToString());
		}
		
		try
		{
			Dictionary<string, object> facebookParams = new Dictionary<string, object>();
            facebookParams.Add(keyCar, CarId.ToString());
            facebookParams.Add(keyCurrency, Currency.ToString());
            facebookParams.Add(keyPrice, Price.ToString(System.Globalization.CultureInfo.InvariantCulture));
			FB.AppEvents.LogEvent(EventName, null, facebookParams);
		}
		catch(System.Exception e)
		{
			UnityEngine.Debug.LogError(this.ToString() + ", " + e.ToString());
		}
		
		try
		{
            // Each value is added twice, once as a callback parameter and once as a partner
            // parameter.
            com.adjust.sdk.AdjustEvent adjustEvent = new com.adjust.sdk.AdjustEvent(AdjustToken);
            adjustEvent.addCallbackParameter(keyCar, CarId.ToString());
            adjustEvent.addCallbackParameter(keyCurrency, Currency.ToString());
            adjustEvent.addCallbackParameter(keyPrice, Price.ToString(System.Globalization.CultureInfo.InvariantCulture));
            adjustEvent.addPartnerParameter(keyCar, CarId.ToString());
            adjustEvent.addPartnerParameter(keyCurrency, Currency.ToString());
            adjustEvent.addPartnerParameter(keyPrice, Price.ToString(System.Globalization.CultureInfo.InvariantCulture));
			com.adjust.sdk.Adjust.trackEvent(adjustEvent);
		}
		catch(System.Exception e)
		{
			UnityEngine.Debug.LogError(this.ToString() + ", " + e.ToString());
		}
	}

    #endregion
}
