/*
 * A menu that ignores back presses by overriding OnBackPressed with an empty body.
 */
using Ixreria.MenuSystem;

namespace Ixreria.BOD.UI
{
    public class BlockerMenu : Menu<BlockerMenu>
    {
        public override void OnBackPressed(){}
    }
}
