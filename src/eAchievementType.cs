/// <summary>
/// Achievement kinds; MAX_OUT_CAR is its only member.
/// </summary>
public enum eAchievementType
{
    MAX_OUT_CAR
}
