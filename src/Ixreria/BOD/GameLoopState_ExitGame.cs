/*
 * Final state of a run. It opens the loading menu with the target "TestUI" and does nothing on
 * exit.
 */
using Ixreria.BOD.UI;
using UnityEngine;

namespace Ixreria.BOD
{
    public class GameLoopState_ExitGame : BaseGameLoopState
    {
        public GameLoopState_ExitGame(GameLoop gameLoop) : base(gameLoop)
        {
        }

        public override void OnEnter()
        {
            LoadingMenu.Open("TestUI");
        }

        public override void OnExit()
        {
        }
    }
}
