/*
 * Wardrobe-info tutorial menu: on each enable it takes the underpants upgrade view from the
 * WardrobeMenu instance, which must already exist, and passes it to its own view. Back presses are
 * ignored.
 */
using Ixreria;
using Ixreria.MenuSystem;
using Sirenix.OdinInspector;

namespace Ixreria.BOD.UI
{
    public class TutorialWardrobeInfoMenu : Menu<TutorialWardrobeInfoMenu>
    {
        [Title("Components")]
        public TutorialWardrobeInfoView view;

        [ReadOnly]
        [Title("Injectable")]
        public UnderpantsUpgradeView    upgradeView;

        void OnEnable()
        {
            upgradeView = Menu<WardrobeMenu>.Instance.upgradeView;
            view.Initialize(upgradeView);
        }
     
        public override void OnBackPressed()
        {
            //for compatibility with menu system
        }
    }
}
