/*
 * Popup asking the player to log in with Facebook, with localized reward texts. Init gives it a
 * callback that the login flow calls with the outcome and then clears. A first successful login
 * also grants a currency reward, guarded by a stored flag. The labels and background are refreshed
 * on every enable, and skip or back closes the popup without calling the callback.
 */
using UnityEngine;
using System;

[AddComponentMenu("OnTheRun/UI/UISocialRequestLoginPopup")]
public class UISocialRequestLoginPopup : MonoBehaviour 
{
    #region Inspector Variables

    public GameObject panelReward;

    public UIButton btnLoginVK;

    public UITextField tfBtnLoginVK;

    public UIButton btnLoginFB;

    public UITextField tfBtnLoginFB;

    public UITextField tfTitleReward;

    public UITextField tfDescription1Reward;

    public UITextField tfDescription2Reward;

    public UITextField tfDescription3Reward;

    public Transform bg_gradient;

    #endregion //Inspector Variables

    #region Other Variables

    private OnTheRunInterfaceSounds m_interfaceSounds = null;

    /// <summary>
    /// Result handler passed in through Init. Every path that invokes it then sets it back to null,
    /// so it fires at most once per Init.
    /// </summary>
    private Action<bool> m_callback = null;

    #endregion //Other Variables

    #region Public Methods 

    public void Init(Action<bool> callback)
    {
        m_callback = callback;
        Debug.Log("Social Login Popup: Init: callback is null: " +(m_callback == null));
    }

    #endregion //Public Methods

    #region Private Methods

    void OnEnable()
    {
        UpdateComponents();
    }

    void OnDisable()
    {
    }

    void UpdateComponents()
    {
        // This runs on every OnEnable, so the sound reference, the background and the localized
        // texts are refreshed each time the popup is shown.
        m_interfaceSounds = Singleton<OnTheRunInterfaceSounds>.Instance;
        OnTheRunUITransitionManager.Instance.InitializeBackground(bg_gradient);

        tfBtnLoginVK.text = Singleton<Localizator>.Instance.GetLocaleString("login");
        tfBtnLoginVK.ApplyParameters();

        tfBtnLoginFB.text = Singleton<Localizator>.Instance.GetLocaleString("login");
        tfBtnLoginFB.ApplyParameters();

        tfTitleReward.text = Singleton<Localizator>.Instance.GetLocaleString("login_social_request_title");
        tfDescription1Reward.text = Singleton<Localizator>.Instance.GetLocaleString("login_social_request_compete");
        tfDescription2Reward.text = Singleton<Localizator>.Instance.GetLocaleString("login_social_request_fuel");
        tfDescription3Reward.text = Singleton<Localizator>.Instance.GetLocaleString("login_social_request_diamonds");
    }

    #endregion //Private Methods

    #region Signal Processing

    void Signal_OnLoginFBRelease(UIButton button)
    {
        var manager = Manager<UIManager>.Get();
        var uiRoot = Manager<UIRoot>.Get();
        // This popup is removed first; the rest of the flow runs through the loading popup and the
        // closures below.
        manager.PopPopup();

        // In the editor, Facebook login is skipped and the callback receives true right away.
        if (Application.isEditor)
        {
            if (m_callback != null)
            {
                m_callback(true);
                m_callback = null;
            }
            return;
        }

        uiRoot.ShowLoadingPopup();
        // Read once before login and captured by the success closure; 0 means the reward has not
        // been granted yet.
        int alreadyRewarded = EncryptedPlayerPrefs.GetInt("fbp_rs", 0);
        System.Action success = () =>
        {
            Debug.Log("Social Login Popup: FB Login Success!");
            Debug.Log("Social Login Popup: FB Login callback is null: " + (m_callback == null));
            uiRoot.HideLoadingPopup();
            // Only the first success grants the reward. The flag is set to 1, so later logins read
            // 1 here and add no currency.
            if (alreadyRewarded == 0)
            {
                EncryptedPlayerPrefs.SetInt("fbp_rs", 1);
                PlayerPersistentData.Instance.IncrementCurrency(uiRoot.SocialLoginRewardCurrency, uiRoot.SocialLoginReward);
                uiRoot.UpdateCurrenciesItem();
            }

            // The active page may not be the start page; GetComponent then returns null and the
            // button update is skipped.
            var startPage = Manager<UIManager>.Get().ActivePage.gameObject.GetComponent<UIStartPage>();
            if (startPage != null)
            {
                startPage.UpdateSocialFriendsButtonText(false);
            }

            if (m_callback != null)
            {
                m_callback(true);
                m_callback = null;
            }
        };

        System.Action fail = () =>
        {
            Debug.Log("Social Login Popup: FB Login Failed!");

            uiRoot.HideLoadingPopup();

            if (m_callback != null)
            {
                m_callback(false);
                m_callback = null;
            }
        };
        
        System.Action error = () =>
        {
            Debug.Log("Social Login Popup: FB Login Error!");
            uiRoot.HideLoadingPopup();
            
            if (m_callback != null)
            {
                m_callback(true);
                m_callback = null;
            }
        };


        // Each of success, fail and error hides the loading popup shown above and passes a result
        // to m_callback.
        Singleton<OnTheRunFacebookManager>.Instance.Login(success, fail, error);
    }

    void Signal_OnSkipRelease(UIButton button)
    {
        // m_interfaceSounds is assigned in UpdateComponents on every enable.
        m_interfaceSounds.PlayGeneralInterfaceSound(OnTheRunInterfaceSounds.InterfaceSoundsType.Click);
        OnTheRunUITransitionManager.Instance.ClosePopup();
    }

    void OnBackButtonAction()
    {
        Signal_OnSkipRelease(null);
    }

    #endregion //Signal Processing
}
