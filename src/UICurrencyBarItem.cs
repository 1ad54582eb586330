/*
 * Writes the saved coin and diamond totals into two text fields, with thousands grouped by UIRoot,
 * each time the bar is enabled. UIRoot.UpdateCurrenciesItem calls the same two methods to refresh
 * it.
 */
using UnityEngine;

/// <summary>
/// The bar that shows the player's coins and diamonds.
/// </summary>
[AddComponentMenu("OnTheRun/UI/UICurrencyBarItem")]
public class UICurrencyBarItem : MonoBehaviour
{
    public UITextField tfCoins;

    public UITextField tfDiamonds;

    void OnEnable()
    {
        UpdateTotalCoinsValue();
        UpdateTotalDiamondsValue();
    }

    public void UpdateTotalCoinsValue()
    {
        tfCoins.text = Manager<UIRoot>.Get().FormatTextNumber(PlayerPersistentData.Instance.Coins);
    }

    public void UpdateTotalDiamondsValue()
    {
        tfDiamonds.text = Manager<UIRoot>.Get().FormatTextNumber(PlayerPersistentData.Instance.Diamonds);
    }
}
