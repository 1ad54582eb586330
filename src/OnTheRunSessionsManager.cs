using System;
using UnityEngine;

/// <summary>
/// A session begins when the game starts and again each time it comes back from a pause.
/// </summary>
public class OnTheRunSessionsManager : Singleton<OnTheRunSessionsManager>
{
    private DateTime m_sessionBegin = DateTime.Now;

    void Start()
    {
        m_sessionBegin = DateTime.Now;
    }

    void OnApplicationPause(bool pause)
    {
        if (!pause)
            m_sessionBegin = DateTime.Now;
    }

    public void GetSessionTimeSpan(out TimeSpan span)
    {
        span = DateTime.Now - m_sessionBegin;
    }
}
