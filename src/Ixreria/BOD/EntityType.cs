namespace Ixreria.BOD
{
    /// <summary>
    /// The names are Resources folders and EntityParents group names.
    /// </summary>
    public enum EntityType
    {
        Terrain,
        Wall,
        GroundEnemy,
        AerialEnemy,
        Building
    }
}
