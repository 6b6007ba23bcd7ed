namespace Ixreria.BOD
{
    /// <summary>
    /// What a critter does to the player that hits it; applied in this order.
    /// </summary>
    public enum PlayerModifierType
    {
        SlowDown,
        VelocityX,
        VelocityY
    }
}
