/*
 * What dealt a hit; Enemy.Damage reports a lootbox catch only for Player.
 */
namespace Ixreria.BOD
{
    public enum DamageSource
    {
        Player,
        Wall
    }
}
