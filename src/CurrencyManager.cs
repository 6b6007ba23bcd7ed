/// <summary>
/// This manages the different currencies you've encountered
/// </summary>
public class CurrencyManager : Singleton<CurrencyManager>
{
    /// <summary>
    /// A single coin total; the class adds nothing to Singleton&lt;CurrencyManager&gt; except this
    /// field.
    /// </summary>
    public float coin = default;
}
