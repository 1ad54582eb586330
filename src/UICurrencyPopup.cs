/*
 * When UIManager pushes this popup, Signal_OnShow sets the title from Type and fires a store-page
 * analytics event. UIRoot.ShowWarningPopup sets Type before the push, so the title matches. The
 * close button and the back button both close it through the transition manager.
 */
using UnityEngine;

/// <summary>
/// The shop popup for coins (Money) or diamonds.
/// </summary>
[AddComponentMenu("OnTheRun/UI/UICurrencyPopup")]
public class UICurrencyPopup : MonoBehaviour
{
    public enum ShopPopupTypes
    {
        Money,
        Diamonds
    }

    public ShopPopupTypes Type;

    public UITextField txtTitle;

    void Signal_OnShow(UIPopup popup)
    {
        txtTitle.text = Singleton<Localizator>.Instance.GetLocaleString(Type == ShopPopupTypes.Money ? "shop_money" : "shop_diamonds");
        AnalyticsEventManager.Instance.EventFire(new ShowStorePageEvent(Type));
    }

    void Signal_OnCloseRelease(UIButton button)
    {
        OnTheRunUITransitionManager.Instance.ClosePopup();
    }

    void OnBackButtonAction()
    {
        Signal_OnCloseRelease(null);
    }
}
