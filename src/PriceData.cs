public class PriceData
{
    /// <summary>
    /// FirstCurrency is coins, SecondCurrency is diamonds.
    /// </summary>
    public enum CurrencyType
    {
        FirstCurrency,
        SecondCurrency
    }
}
