/*
 * Reports each achievement to analytics as an AchievementsEvent.
 */
using UnityEngine;

public class OnTheRunAchievements : Singleton<OnTheRunAchievements>
{
    public void AchievementEvent(eAchievementType type)
    {
        AnalyticsEventManager.Instance.EventFire(new AchievementsEvent(type));
    }
}
