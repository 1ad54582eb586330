using System;
using System.Collections.Generic;

/// <summary>
/// Reports a tutorial step to all three services. Google Analytics and devtodev receive only the
/// step number; AppMetrica also receives the tutorial type.
/// </summary>
public class TutorialStepsEvent : IAnalyticEvent
{
	#region fields
	private OnTheRunTutorialManager.TutorialType m_type;
	/// <summary>
	/// The step defaults to 0, which is what gets sent when no step is given.
	/// </summary>
	private int m_step = 0;
	private DevToDev.TutorialState m_state;
	#endregion //fields
	#region properties
	public string EventName { get { return "tutorial"; } }
	#endregion //properties

	public TutorialStepsEvent(int step, OnTheRunTutorialManager.TutorialType type)
	{
		m_type = type;
		m_step = step;
	}

	/// <summary>
	/// This constructor sets only the state. The step stays 0 and the type keeps its default value.
	/// </summary>
	public TutorialStepsEvent(DevToDev.TutorialState state)
	{
		m_state = state;
	}

	#region IAnalyticEvent_methods
	public void SendEvent()
	{
		try 
		{
			EventHitBuilder builder = new EventHitBuilder().SetEventCategory("step").SetEventAction(EventName).SetEventValue(m_step);
			GoogleAnalyticsV4.getInstance().LogEvent(builder);
		} 
		catch (Exception e) 
		{
			UnityEngine.Debug.LogError(ToString() + ", " + e.ToString());	
		}
		
		
		try 
		{
			// devtodev receives the step number through its built-in tutorial call, not a custom
			// event.
			DevToDev.Analytics.Tutorial(m_step);
		} 
		catch (Exception e) 
		{
			UnityEngine.Debug.LogError(ToString() + ", " + e.ToString());
		}

		try 
		{
			Dictionary<string, object> eventParameters = new Dictionary<string, object>();
			eventParameters.Add("step", m_step.ToString());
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
