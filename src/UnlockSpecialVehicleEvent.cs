/*
 * Reports the unlock of a special vehicle, identified by the TrasformType passed at construction,
 * under the event name unlock. Google Analytics gets category special_vehicle and the type name as
 * label. DevToDev and AppMetrica get action special_vehicle and the type name as parameters. Each
 * report is wrapped separately, so one failing service does not block the rest.
 */
using System;
using System.Collections.Generic;

public class UnlockSpecialVehicleEvent : IAnalyticEvent
{
	#region fields
	private TruckBehaviour.TrasformType m_vehicleType;
	#endregion //fields
	#region properties
	public string EventName { get { return "unlock"; } }
	#endregion //properties

	public UnlockSpecialVehicleEvent(TruckBehaviour.TrasformType type)
	{
		m_vehicleType = type;
	}

	#region IAnalyticEvent_methods
	public void SendEvent()
	{
		try 
		{
			// The action is taken from EventName, so changing that property also changes the
			// Google Analytics action.
			EventHitBuilder builder = new EventHitBuilder().SetEventCategory("special_vehicle").SetEventAction(EventName).SetEventLabel(m_vehicleType.ToString());
			GoogleAnalyticsV4.getInstance().LogEvent(builder);
		} 
		catch (Exception e) 
		{
			UnityEngine.Debug.LogError(ToString() + ", " + e.ToString());	
		}

		
		try 
		{
			DevToDev.CustomEventParams param = new DevToDev.CustomEventParams();
			param.AddParam("action", "special_vehicle");
			param.AddParam("type", m_vehicleType.ToString());
			
			DevToDev.Analytics.CustomEvent(EventName, param);
		} 
		catch (Exception e) 
		{
			UnityEngine.Debug.LogError(ToString() + ", " + e.ToString());
		}


		try 
		{
			Dictionary<string, object> eventParameters = new Dictionary<string, object>();
			eventParameters.Add("action", "special_vehicle");
			eventParameters.Add("type", m_vehicleType.ToString());
			
			AppMetrica.Instance.ReportEvent(EventName, eventParameters);
		} 
		catch (Exception e) 
		{
			UnityEngine.Debug.LogError(ToString() + ", " + e.ToString());
		}
	}
	#endregion //IAnalyticEvent_methods
}
