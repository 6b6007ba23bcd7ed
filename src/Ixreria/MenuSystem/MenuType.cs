namespace Ixreria.MenuSystem
{
    /// <summary>
    /// A FullScreen menu clears the stack when opened; a Popup opens over the menus already shown.
    /// </summary>
    public enum MenuType
    {
        FullScreen,
        Popup
    }
}
