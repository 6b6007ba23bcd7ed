/*
 * On each enable, passes the wardrobe menu's first upgrade item (items[0], so that array must not
 * be empty) to the tutorial view; back presses are ignored.
 */
using UnityEngine;
using Ixreria.MenuSystem;
using Sirenix.OdinInspector;

namespace Ixreria.BOD.UI
{
    public class TutorialWardrobeUpgradeMenu : Menu<TutorialWardrobeUpgradeMenu>
    {
        [Title("Components")]
        public TutorialWardrobeUpgradeView view;

        [Title("Injectable"), ReadOnly]
        public UnderpantsUpgradeItemView upgradeView;

        void OnEnable()
        {
            upgradeView = Menu<WardrobeMenu>.Instance.upgradeView.items[0];
            view.Initialize(upgradeView);
        }

        public override void OnBackPressed() { }
    }
}
