/*
 * Popup offering a reward video: a successful viewing opens tier 1 on the start page, while cancel
 * or back just closes the popup. The labels are localized once in Start. Each enable sets up the
 * background again and restarts the fade-in animation on all children.
 */
using UnityEngine;

public class UIPlaySecondTierPopup : MonoBehaviour
{
    public UITextField txtMessage;

    public UITextField txtBtnOK;

    public UITextField txtBtnCancel;

    public Transform trBackground;

    private OnTheRunInterfaceSounds interfaceSounds;

    void Start()
    {
        txtMessage.text = Singleton<Localizator>.Instance.GetLocaleString("watch_video_play_second_tier");
        txtBtnOK.text = Singleton<Localizator>.Instance.GetLocaleString("ok");
        txtBtnCancel.text = Singleton<Localizator>.Instance.GetLocaleString("cancel");
    }

    void OnEnable()
    {
        Debug.Log("PLAY SECOND TIER POPUP: On Enable!");
        if (interfaceSounds == null)
        {
            interfaceSounds = Singleton<OnTheRunInterfaceSounds>.Instance;
        }
        
        OnTheRunUITransitionManager.Instance.InitializeBackground(trBackground);
        // BroadcastMessage reaches this object and all its children, so every enter/exit animation
        // component restarts with the fade-in type.
        gameObject.BroadcastMessage("ResetEnterExitAnimation", UIEnterExitAnimations.AnimationType.FadeInPopup);
    }

    void Signal_OnCancelRelease(UIButton button)
    {
        interfaceSounds.PlayGeneralInterfaceSound(OnTheRunInterfaceSounds.InterfaceSoundsType.Click);

        OnTheRunUITransitionManager.Instance.ClosePopup();
    }

    void Signal_OnOkRelease(UIButton button)
    {
        interfaceSounds.PlayGeneralInterfaceSound(OnTheRunInterfaceSounds.InterfaceSoundsType.Click);


        // The popup closes right after the video is requested, without waiting for it. The
        // callback later looks up whichever page is active at that moment and opens tier 1 on its
        // UIStartPage only if the video succeeded.
        Singleton<VideoAdsManager>.Instance.ShowRewardVideo((bool success) =>
            {
                Debug.Log("PLAY SECOND TIER POPUP: On Video Success: " + success);
                if (success)
                {
                    UIStartPage startPage = Manager<UIManager>.Get().ActivePage.gameObject.GetComponent<UIStartPage>();
                    startPage.OpenTier(1);
                }
            });
        OnTheRunUITransitionManager.Instance.ClosePopup();
    }

    void OnBackButtonAction()
    {
        Signal_OnCancelRelease(null);
    }
}
