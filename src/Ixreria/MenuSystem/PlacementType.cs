namespace Ixreria.MenuSystem
{
    /// <summary>
    /// The layer a menu is placed in: the name of a child under MenuManager's PARENTS.
    /// </summary>
    public enum PlacementType
    {
        Background,
        Main,
        Popup,
        Top
    }
}
