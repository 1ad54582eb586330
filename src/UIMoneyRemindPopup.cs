/*
 * Drives a reminder popup that shows the store price of the purchase_diamonds_4 product.
 * CanBeShown requires three things: the IAB store is initialized, the session has lasted long
 * enough, and a stored shown flag is clear. Signal_OnShow fills in the price and sets that flag,
 * and pausing the app or destroying the popup clears it again. The buttons either open the
 * diamonds shop popup or close this one.
 */
using UnityEngine;

public class UIMoneyRemindPopup : MonoBehaviour 
{
    /// <summary>
    /// Minimum session length, in minutes, before the reminder may appear in release builds; editor
    /// and debug builds use 2 instead.
    /// </summary>
    const int TIME_SPAN_MINUTES = 10;

    const string m_keyReminderIsShown = "kReminderIsShown";

    public UITextField txtTitle;

    public UITextField txtBtnGoShop;

    public UITextField txtPrice;

    private UIManager uiManager;

    private OnTheRunInterfaceSounds interfaceSounds;

    public static bool CanBeShown()
    {
        System.TimeSpan sessionTimeSpan;
        OnTheRunSessionsManager.Instance.GetSessionTimeSpan(out sessionTimeSpan);

        if (!Singleton<IAB>.Instance.IsInitialized)
        {
            return false;
        }
        // For example, a 5-minute session passes this check in the editor but fails in a release
        // build, which needs 10 minutes.
        if (Application.isEditor || Debug.isDebugBuild)
        {
            if (sessionTimeSpan.TotalMinutes < 2)
            {
                return false;
            }
        }
        else
        {
            if (sessionTimeSpan.TotalMinutes < TIME_SPAN_MINUTES)
            {
                return false;
            }
        }
        // The flag stays 1 from Signal_OnShow until a pause or OnDestroy writes 0, so the popup is
        // not offered again before then.
        if (IsShown())
        {
            return false;
        }
        return true;
    }

    private static bool IsShown()
    {
        return EncryptedPlayerPrefs.GetInt(m_keyReminderIsShown, 0) == 1;
    }

    void Awake()
    {
        Localizator localizator = Singleton<Localizator>.Instance;
        txtTitle.text = localizator.GetLocaleString("popup_money_minder_title");
        txtBtnGoShop.text = localizator.GetLocaleString("btn_to_shop");
    }

    void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            ResetReminder();
        }
    }

    void OnDestroy()
    {
        ResetReminder();
    }

    void ResetReminder()
    {
        EncryptedPlayerPrefs.SetInt(m_keyReminderIsShown, 0);
        EncryptedPlayerPrefs.Save();
    }

    void Signal_OnShow(UIPopup menu)
    {
        if (uiManager == null)
        {
            uiManager = Manager<UIManager>.Get();
        }
        if (interfaceSounds == null)
        {
            interfaceSounds = Singleton<OnTheRunInterfaceSounds>.Instance;
        }

        var offer = Singleton<IAB>.Instance.GetSkuDetails("purchase_diamonds_4");
        string priceText = "N/A";
        if (offer != null)
        {
            float price = 0.0f;
            // If parsing fails, price stays 0 and the label reads "0.00" plus the currency code;
            // "4.99" with "USD" gives "4.99 USD".
            float.TryParse(offer.PriceValue, out price);
            priceText = string.Format("{0:F2} {1}", price, offer.CurrencyCode);
        }
        txtPrice.text = priceText;

        EncryptedPlayerPrefs.SetInt(m_keyReminderIsShown, 1);
        EncryptedPlayerPrefs.Save();
    }

    void Signal_OnGoToShop(UIButton button)
    {
        // interfaceSounds is assigned only in Signal_OnShow, so this relies on the popup having
        // been shown first.
        interfaceSounds.PlayGeneralInterfaceSound(OnTheRunInterfaceSounds.InterfaceSoundsType.Click);

        Manager<UIRoot>.Get().ShowWarningPopup(UICurrencyPopup.ShopPopupTypes.Diamonds);
    }

    void Signal_OnSkipRelease(UIButton button)
    {
        interfaceSounds.PlayGeneralInterfaceSound(OnTheRunInterfaceSounds.InterfaceSoundsType.Click);

        OnTheRunUITransitionManager.Instance.ClosePopup();
    }

    void OnBackButtonAction()
    {
        Signal_OnSkipRelease(null);
    }
}
