using UnityEngine;

/// <summary>
/// The start page: the locations, the way into the garage and the social button. Coming back to
/// it shows the money reminder when it can be shown.
/// </summary>
[AddComponentMenu("OnTheRun/UI/UIStartPage")]
public class UIStartPage : MonoBehaviour
{
    /// <summary>
    /// One mark for each location, by location id less one.
    /// </summary>
    public UIMark[] locationMarks;

    public UITextField tfSocialFriendsButton;

    public UIGaragePage garagePage;

    public UIPopup secondTierPopup;

    public UIPopup socialLoginPopup;

    public UIPopup moneyRemindPopup;

    private bool m_socialLoggedIn;

    void OnEnable()
    {
        UpdateSocialFriendsButtonText(!m_socialLoggedIn);

        if (UIMoneyRemindPopup.CanBeShown())
        {
            Manager<UIManager>.Get().PushPopup(moneyRemindPopup);
        }
    }

    /// <summary>
    /// Tier indices start at zero: its parking lot opens.
    /// </summary>
    public void OpenTier(int tier)
    {
        PlayerPersistentData.Instance.UnlockParkingLot(tier);
    }

    public void UpdateSocialFriendsButtonText(bool showLogin)
    {
        tfSocialFriendsButton.text = Singleton<Localizator>.Instance.GetLocaleString(showLogin ? "login" : "friends");
    }

    /// <summary>
    /// Marks the chosen location. The second location opens the second-tier popup while its tier
    /// is locked.
    /// </summary>
    void OnLocationReleased(int locationId)
    {
        int tier = locationId - 1;
        if (PlayerPersistentData.Instance.IsParkingLotLocked(tier))
        {
            if (tier == 1)
                Manager<UIManager>.Get().PushPopup(secondTierPopup);
            return;
        }

        for (int i = 0; i < locationMarks.Length; i++)
        {
            locationMarks[i].SetMarkActive(i == tier);
        }
    }

    void Signal_OnGarageRelease(UIButton button)
    {
        Manager<UIManager>.Get().GoToPage(garagePage.gameObject);
    }

    /// <summary>
    /// While not signed in, the social button asks the player to log in.
    /// </summary>
    void Signal_OnSocialRelease(UIButton button)
    {
        if (m_socialLoggedIn)
            return;

        socialLoginPopup.GetComponent<UISocialRequestLoginPopup>().Init((bool success) =>
        {
            m_socialLoggedIn = success;
        });
        Manager<UIManager>.Get().PushPopup(socialLoginPopup);
    }
}
