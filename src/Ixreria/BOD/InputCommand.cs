/*
 * Commands input sources report; Action is the only command.
 */
namespace Ixreria.BOD
{
    public enum InputCommand
    {
        Action
    }
}
