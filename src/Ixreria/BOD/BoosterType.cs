namespace Ixreria.BOD
{
    /// <summary>
    /// The value is the booster's slot in InventoryState.boosters and the amount of a booster row
    /// in the lootbox table.
    /// </summary>
    public enum BoosterType
    {
        ExtraJump,
        PerfectLaunch,
        Revive
    }
}
