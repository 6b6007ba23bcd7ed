/*
 * Play state that waits for the player-dead event and then switches to the end state. The handler
 * is removed on exit, so a death raised while another state is active, such as pause, is not
 * handled here.
 */
using UniRx;
using UnityEngine;

namespace Ixreria.BOD
{
    public class GameLoopState_Play : BaseGameLoopState
    {
        CompositeDisposable disposables = new CompositeDisposable();

        public GameLoopState_Play(GameLoop gameLoop) : base(gameLoop)
        {
        }

        public override void OnEnter()
        {
            GameEvents.onPlayerDeadE += OnDead;
        }
        
        public override void OnExit()
        {
            GameEvents.onPlayerDeadE -= OnDead;
        }

        void OnDead()
        {
            gameLoop.ChangeState(new GameLoopState_End(gameLoop));
        }
    }
}
