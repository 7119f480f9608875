/// <summary>
/// Pairs a blueprint with the currency type passed to its constructor.
/// </summary>
public class BluePrint
{
    public CurrencyType currencyType;

    public BluePrint(CurrencyType currencyType)
    {
        this.currencyType = currencyType;
    }
}
