/*
 * Shows a watch-video-or-buy offer for a car, visible only for the last car when it is neither
 * owned nor rented. Awake fills the localized labels and caches the enter/exit animator that
 * UpdateInfo resets later. UpdateInfo then sets the price, shows the coin or diamond icon to match
 * the currency, and enables play only at the unlock level with a reward video ready.
 */
using UnityEngine;

public class UICarForVideoPanel : MonoBehaviour
{
    private const int VIDEO_UNLOCK_LEVEL = 3;
    
    public UITextField txtBtnPlay;
    public UITextField txtStar;
    public UITextField txtBtnBuy;
    public UITextField txtOr;

    public UIButton btnPlay;
    public UIButton btnBuy;

    public GameObject LockAnimationUnlock;
    public GameObject LockAnimationBump;
    public GameObject StarObject;

    private UIEnterExitAnimations m_EEAnim;

    private void Awake()
    {
        Localizator localizator = Singleton<Localizator>.Instance;
        
        txtBtnPlay.text = localizator.GetLocaleString("btPlay");

        txtOr.text = localizator.GetLocaleString("or");

        // The star badge shows the player level needed to unlock video play.
        txtStar.text = VIDEO_UNLOCK_LEVEL.ToString();
        
        m_EEAnim = GetComponent<UIEnterExitAnimations>();
    }

    internal void UpdateInfo(PlayerPersistentData.PlayerData data, bool isLastCar)
    {
        if (!isLastCar)
        {
            gameObject.SetActive(false);
            return;
        }

        if (data.owned || data.IsRented)
        {
            gameObject.SetActive(false);
            return;
        }

        gameObject.SetActive(true);

        txtBtnBuy.text = Manager<UIRoot>.Get().FormatTextNumber(data.cost);

        btnBuy.transform.FindChild("coin").gameObject.SetActive(data.currency == PriceData.CurrencyType.FirstCurrency);
        btnBuy.transform.FindChild("diamond").gameObject.SetActive(data.currency == PriceData.CurrencyType.SecondCurrency);

        m_EEAnim.ResetEnterExitAnimation(UIEnterExitAnimations.AnimationType.EnterPage);

        // Example: at level 2, 2 < 3, so play stays disabled behind the lock; from level 3 on,
        // video readiness decides.
        bool isLocked = PlayerPersistentData.Instance.Level < VIDEO_UNLOCK_LEVEL;
        if (isLocked)
        {
            // Switching the bump object off and then on reactivates it on every refresh while
            // locked.
            LockAnimationBump.SetActive(false);
            LockAnimationBump.SetActive(true);
            LockAnimationUnlock.SetActive(false);
            StarObject.SetActive(true);
            
            btnPlay.State = UIButton.StateType.Disable;
        }
        else if (!data.owned && !data.IsRented)
        {
            LockAnimationBump.SetActive(false);
            LockAnimationUnlock.SetActive(false);
            StarObject.SetActive(false);
            
            btnPlay.State = Singleton<VideoAdsManager>.Instance.RewardVideoIsReady ? UIButton.StateType.Normal : UIButton.StateType.Disable;
        }
    }
}
