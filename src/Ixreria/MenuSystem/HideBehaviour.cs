/*
 * How a menu is removed when hidden: destroyed or only deactivated.
 */
namespace Ixreria.MenuSystem
{
    public enum HideBehaviour
    {
        DestroyGameObject,
        DisableGameObject
    }
}
