/*
 * Records an opening of the store page for the shop popup type given at construction. Google
 * Analytics gets a screen name built from that type, while DevToDev and AppMetrica get name Store
 * plus the type as a separate parameter. Each call is wrapped in its own try block, so one failure
 * is logged and the rest still run.
 */
using System;
using System.Collections.Generic;


public class ShowStorePageEvent : IAnalyticEvent
{
	#region fields
	private UICurrencyPopup.ShopPopupTypes m_type;
	#endregion //fields
	#region properties
	public string EventName { get { return "open_page"; } }
	#endregion //properties

	public ShowStorePageEvent(UICurrencyPopup.ShopPopupTypes type)
	{
		m_type = type;
	}

	#region IAnalyticEvent_methods
	public void SendEvent()
	{
		// Formatting an enum gives its member name, so a type X yields the screen name "Store: X".
		string s = string.Format("Store: {0}", m_type);

		try 
		{
			GoogleAnalyticsV4.getInstance().LogScreen(s);
		} 
		catch (Exception e) 
		{
			UnityEngine.Debug.LogError(ToString() + ", " + e.ToString());	
		}
		
		
		try 
		{
			DevToDev.CustomEventParams param = new DevToDev.CustomEventParams();
			param.AddParam("name", "Store");
			param.AddParam("type", m_type.ToString());
			DevToDev.Analytics.CustomEvent("Open Page", param);
		} 
		catch (Exception e) 
		{
			UnityEngine.Debug.LogError(ToString() + ", " + e.ToString());
		}
		
		
		try 
		{
			Dictionary<string, object> eventParameters = new Dictionary<string, object>();
			eventParameters.Add("name", "Store");
			eventParameters.Add("type", m_type.ToString());
			
			AppMetrica.Instance.ReportEvent(EventName, eventParameters);
		} 
		catch (Exception e) 
		{


			UnityEngine.Debug.LogError(ToString() + ", " + e.ToString());
		}
	}
	#endregion //IAnalyticEvent_methods
}
