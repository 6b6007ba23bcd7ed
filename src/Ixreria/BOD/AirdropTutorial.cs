/*
 * Runs a tutorial as a state machine that waits for the main menu to be shown, then opens a
 * tutorial airdrop menu and completes when that menu's open-airdrop button is clicked. The ready
 * state subscribes to MenuManager.onShowE on enter and unsubscribes on exit, so the handler is
 * removed as soon as it moves the machine on. The prompt state broadcasts the tutorial start with
 * the machine's ID and closes the tutorial menu whenever the state is left.
 */
using Ixreria.BOD.UI;
using Ixreria.MenuSystem;
using UniRx;
using UnityEngine;

namespace Ixreria.BOD
{
    public class AirdropTutorial : TutorialFSM
    {
        public override void Initialize()
        {
            // The tutorial always begins in the ready state.
            ChangeState(new AirdropTutorialState_Ready(this));
        }
    }

    public class AirdropTutorialState_Ready : BaseTutorialState
    {
        public AirdropTutorialState_Ready(TutorialFSM fsm) : base(fsm)
        {
        }

        public override void OnEnter()
        {
            MenuManager.onShowE += OnMenuShow;
        }

        public override void OnExit()
        {
            MenuManager.onShowE -= OnMenuShow;
        }

        void OnMenuShow(Menu menu)
        {
            // The check is an exact type match, so a menu derived from MainMenu does not advance
            // the tutorial.
            if (menu.GetType() == typeof(MainMenu))
            {
                fsm.ChangeState(new AirdropTutorialState_PromptClick(fsm));
            }
        }

        public override void OnUpdate()
        {

        }
    }

    public class AirdropTutorialState_PromptClick : BaseTutorialState
    {
        TutorialAirdropMenu menu;
        public AirdropTutorialState_PromptClick(TutorialFSM fsm) : base(fsm)
        {
        }

        public override void OnEnter()
        {
            AppEvents.BroadcastTutorialStart(fsm.ID);
            menu = Menu<TutorialAirdropMenu>.Open();
            
            // TakeUntilDisable ends the click subscription once the menu is disabled, so later
            // clicks cannot complete the tutorial again.
            menu.airdropView.openAirdropButton.OnClickAsObservable().TakeUntilDisable(menu).Subscribe(_ =>
            {
                fsm.ChangeState(new TutorialState_Complete(fsm));
            });
        }

        public override void OnExit()
        {
            // Closing here closes the menu on every way out of this state, not only after a click.
            Menu<TutorialAirdropMenu>.Close();
        }

        public override void OnUpdate()
        {

        }
    }
}
