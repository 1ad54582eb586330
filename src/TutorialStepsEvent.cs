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
	/// The step sent to every service. The state-only constructor sets it to the state's value.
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
	/// This constructor sends the state in place of a step. The type keeps its default value.
	/// </summary>
	public TutorialStepsEvent(DevToDev.TutorialState state)
	{
		m_state = state;
		m_step = (int)state;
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
