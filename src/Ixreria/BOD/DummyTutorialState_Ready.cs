/*
 * Tutorial state that waits for the main menu to be shown, then moves to the click prompt state.
 */
using Ixreria.BOD.UI;
using Ixreria.MenuSystem;

namespace Ixreria.BOD
{
    /// <summary>
    /// Waits for the main menu, then prompts the click.
    /// </summary>
    public class DummyTutorialState_Ready : BaseTutorialState
    {
        public DummyTutorialState_Ready(TutorialFSM fsm) : base(fsm)
        {
        }

        public override void OnEnter()
        {
            MenuManager.onShowE += OnMenuShow;
        }

        public override void OnExit()
        {
            // Leaving unsubscribes from the static event, so menus shown later stop reaching this
            // state.
            MenuManager.onShowE -= OnMenuShow;
        }

        void OnMenuShow(Menu menu)
        {
            // Only the exact MainMenu type advances; subclasses do not.
            if (menu.GetType() == typeof(MainMenu))
            {
                fsm.ChangeState(new DummyTutorialState_PromptClick(fsm));
            }
        }

        public override void OnUpdate()
        {

        }
    }
}
