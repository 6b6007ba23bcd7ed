/*
 * The wardrobe tutorial runs as three states chained by ChangeState: a prompt that watches menus
 * being shown, an info popup whose continue button moves on, and an upgrade prompt whose upgrade
 * button hands over to TutorialState_Complete. Each later state opens its tutorial menu on entry
 * and closes it on exit, and the first one hooks the menu-shown event on entry and unhooks it on
 * exit.
 */
using Ixreria.BOD.UI;
using Ixreria.MenuSystem;
using UniRx;
using UnityEngine;

namespace Ixreria.BOD
{
    /// <summary>
    /// Points at the main menu's wardrobe button, then in the wardrobe at the upgrade info and at
    /// the first upgrade row's buy button.
    /// </summary>
    public class WardrobeTutorial : TutorialFSM
    {
        public override void Initialize()
        {
            ChangeState(new WardrobeTutorialState_PromptWardrobe(this));
        }
    }

    public class WardrobeTutorialState_PromptWardrobe : BaseTutorialState
    {
        public WardrobeTutorialState_PromptWardrobe(TutorialFSM fsm) : base(fsm)
        {
        }

        public override void OnEnter()
        {
            // Hooking here and unhooking in OnExit limits the menu-shown listener to this state,
            // so later states do not react to menus being shown.
            MenuManager.onShowE += OnMenuShow;
        }

        public override void OnExit()
        {
            MenuManager.onShowE -= OnMenuShow;
        }

        void OnMenuShow(Menu menu)
        {
            // The wardrobe replaces the main menu and the hand with it.
            if (menu.GetType() == typeof(MainMenu))
            {
                // The start event fires each time the main menu is shown while this state is
                // active, not only the first time.
                AppEvents.BroadcastTutorialStart(fsm.ID);
                Menu<TutorialWardrobeMenu>.Open();
            }
            else if (menu.GetType() == typeof(WardrobeMenu))
            {
                fsm.ChangeState(new WardrobeTutorialState_PromptInfo(fsm));
            }
        }

        public override void OnUpdate()
        {

        }
    }

    public class WardrobeTutorialState_PromptInfo : BaseTutorialState
    {
        public WardrobeTutorialState_PromptInfo(TutorialFSM fsm) : base(fsm)
        {
        }

        public override void OnEnter()
        {
            var menu = Menu<TutorialWardrobeInfoMenu>.Open();
            menu.view.continueBtn.OnClickAsObservable().TakeUntilDisable(menu).Subscribe(_ =>
            {
                // Leaving this state closes the info popup in OnExit.
                fsm.ChangeState(new WardrobeTutorialState_PromptUpgrade(fsm));
            });
        }

        public override void OnExit()
        {
            Menu<TutorialWardrobeInfoMenu>.Close();
        }

        public override void OnUpdate()
        {

        }
    }

    public class WardrobeTutorialState_PromptUpgrade : BaseTutorialState
    {
        public WardrobeTutorialState_PromptUpgrade(TutorialFSM fsm) : base(fsm)
        {
        }

        public override void OnEnter()
        {
            var menu = Menu<TutorialWardrobeUpgradeMenu>.Open();
            menu.upgradeView.upgradeButton.OnClickAsObservable().TakeUntilDisable(menu).Subscribe(_ =>
            {
                // Completion is reached only from this prompt's upgrade button.
                fsm.ChangeState(new TutorialState_Complete(fsm));
            });
        }

        public override void OnExit()
        {
            Menu<TutorialWardrobeUpgradeMenu>.Close();
        }

        public override void OnUpdate()
        {

        }
    }
}
