namespace Ixreria.BOD
{
    /// <summary>
    /// The kind of an UpgradeConfig row; the upgrade screen has one tab per name.
    /// </summary>
    public enum UpgradeType
    {
        Launch,
        Roll,
        Coins
    }
}
