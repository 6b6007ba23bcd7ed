/*
 * Starting state that does no work itself. On entry it immediately hands over to the launch state.
 */
using UnityEngine;

namespace Ixreria.BOD
{
    public class GameLoopState_None : BaseGameLoopState
    {
        public GameLoopState_None(GameLoop gameLoop) : base(gameLoop)
        {
        }

        public override void OnEnter()
        {
            gameLoop.ChangeState(new GameLoopState_Launch(gameLoop));
        }

        public override void OnExit()
        {

        }
    }
}
