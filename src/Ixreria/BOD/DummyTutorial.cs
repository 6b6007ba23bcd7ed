/*
 * A second tutorial with the same shape as the airdrop one. Its prompt state opens a dummy
 * tutorial menu and completes the tutorial when the dummy button is clicked. The menu is closed
 * when the state exits.
 */
using Ixreria.BOD.UI;
using Ixreria.MenuSystem;
using UniRx;
using UnityEngine;

namespace Ixreria.BOD
{
    public class DummyTutorial : TutorialFSM
    {
        public override void Initialize()
        {
            ChangeState(new DummyTutorialState_Ready(this));
        }
    }

    public class DummyTutorialState_PromptClick : BaseTutorialState
    {
        public DummyTutorialState_PromptClick(TutorialFSM fsm) : base(fsm)
        {
        }

        public override void OnEnter()
        {
            var menu = Menu<TutorialDummyMenu>.Open();

            // The subscription ends once the menu is disabled, so a closed menu cannot complete
            // the tutorial.
            menu.view.dummyButton.OnClickAsObservable().TakeUntilDisable(menu).Subscribe(_ =>
            {
                fsm.ChangeState(new TutorialState_Complete(fsm));
            });
        }

        public override void OnExit()
        {
            Menu<TutorialDummyMenu>.Close();
        }

        public override void OnUpdate()
        {

        }
    }
}
