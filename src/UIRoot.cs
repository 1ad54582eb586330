using System.Globalization;
using UnityEngine;

/// <summary>
/// The root of the interface: the currency bar, the garage arrows and the shared popups.
/// </summary>
[AddComponentMenu("OnTheRun/UI/UIRoot")]
public class UIRoot : Manager<UIRoot>
{
    public GameObject arrowsButtons;

    public GameObject loadingPopup;

    public UIPopup currencyPopup;

    public PriceData.CurrencyType SocialLoginRewardCurrency = PriceData.CurrencyType.SecondCurrency;

    public int SocialLoginReward = 10;

    public void ShowArrowsButtons(bool show)
    {
        arrowsButtons.SetActive(show);
    }

    /// <summary>
    /// Groups the thousands: 12500 shows as "12,500".
    /// </summary>
    public string FormatTextNumber(int number)
    {
        return number.ToString("N0", CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Opens the shop popup of that currency.
    /// </summary>
    public void ShowWarningPopup(UICurrencyPopup.ShopPopupTypes type)
    {
        currencyPopup.GetComponent<UICurrencyPopup>().Type = type;
        Manager<UIManager>.Get().PushPopup(currencyPopup);
    }

    public void ShowLoadingPopup()
    {
        loadingPopup.SetActive(true);
    }

    public void HideLoadingPopup()
    {
        loadingPopup.SetActive(false);
    }

    public void UpdateCurrenciesItem()
    {
        UICurrencyBarItem currencyBar = transform.FindChild("CurrencyBar").GetComponent<UICurrencyBarItem>();
        currencyBar.UpdateTotalCoinsValue();
        currencyBar.UpdateTotalDiamondsValue();
    }
}
