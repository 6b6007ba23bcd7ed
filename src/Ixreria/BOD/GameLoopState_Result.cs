/*
 * Raises the result event, then checks the tracker. If the lootbox carrier was caught, it shows
 * the lootbox offer first; either way it then opens the result menu, whose exit callback leads to
 * the exit state.
 */
using UnityEngine;
using UniRx;
using Ixreria.BOD.UI;

namespace Ixreria.BOD
{
    public class GameLoopState_Result : BaseGameLoopState
    {
        GameplayTracker tracker;
        CompositeDisposable disposables = new CompositeDisposable();

        public GameLoopState_Result(GameLoop gameLoop) : base(gameLoop)
        {
            tracker = gameLoop.tracker;
        }

        public override void OnEnter()
        {
            GameEvents.OnResult();

            // The tracker sets this flag when the hit-lootbox event fires during the run.
            if (tracker.isLootboxCarrierCaught)
            {
                OnLootboxOffer();
            }
            else
            {
                OnOfferCompleted();
            }
        }

        void OnLootboxOffer()
        {
            LootboxOfferMenu.Open(() => OnOfferCompleted());
        }

        void OnOfferCompleted()
        {
            ResultMenu.Open(OnExitGame, tracker);
        }

        void OnExitGame()
        {
            gameLoop.ChangeState(new GameLoopState_ExitGame(gameLoop));
        }

        public override void OnExit()
        {
            disposables.Clear();
        }
    }
}
