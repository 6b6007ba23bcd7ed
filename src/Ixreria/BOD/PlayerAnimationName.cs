namespace Ixreria.BOD
{
    /// <summary>
    /// The names are animation names of the hero's Spine skeleton.
    /// </summary>
    public enum PlayerAnimationName
    {
        rolling,
        flying,
        flying_thorn,
        breakWall,
        springBoots_default,
        death,
        death_loop,
        death_wall,
        launching_start,
        launching_loop
    }
}
