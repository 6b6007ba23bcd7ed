namespace Ixreria.BOD
{
    /// <summary>
    /// The value is the modifier's index on a pair of underpants, so each pair's modifier rows
    /// follow this order.
    /// </summary>
    public enum UnderpantsAttribute
    {
        throwPwr,
        maxSpd,
        slowResist,
        wallRes
    }
}
