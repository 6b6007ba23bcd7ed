/*
 * Airdrop tutorial menu: on every enable it takes the airdrop view from the MainMenu instance,
 * shows it read-only in the inspector and hands it to its own view.
 */
using Ixreria;
using Ixreria.MenuSystem;
using Sirenix.OdinInspector;
using UniRx;

namespace Ixreria.BOD.UI
{
    public class TutorialAirdropMenu : Menu<TutorialAirdropMenu>
    {
        [Title("Components")]
        public TutorialAirdropView view;

        [ReadOnly]
        [Title("Injectable")]
        public AirdropView         airdropView;

        void OnEnable() {
            airdropView = Menu<MainMenu>.Instance.airdropView;
            view.Initialize(airdropView);
        }

        public override void OnBackPressed() {
            //for compatibility with menu system
        }
    }
}
