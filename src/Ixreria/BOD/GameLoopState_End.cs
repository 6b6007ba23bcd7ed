/*
 * Ends a run. It disables pausing, checks whether boss health has reached zero, and has the
 * tracker commit the run. On a boss defeat it shows the thank-you menu before moving to the result
 * state; otherwise it goes to the result state at once.
 */
using UniRx;
using Ixreria.BOD.UI;

namespace Ixreria.BOD
{
    public class GameLoopState_End : BaseGameLoopState
    {
        GameplayTracker tracker;
        CompositeDisposable disposables = new CompositeDisposable();

        public GameLoopState_End(GameLoop gameLoop) : base(gameLoop)
        {
            tracker = gameLoop.tracker;
        }

        public override void OnEnter()
        {
            GameEvents.OnDisablePause();
            // Read before tracker.Finish, which calls SetToNextCastle when the boss is down.
            var isDefeatBoss = Blackboard.GameplayProgress.bossHealth.Value <= 0;
            tracker.Finish();

            if (isDefeatBoss)
            {
                OnDefeatBoss();
            }
            else
            {
                OnResultScreen();
            }
        }

        void OnDefeatBoss()
        {
            // The result state is entered only when the menu invokes this callback.
            ThankYouMenu.Open(OnResultScreen);
        }

        void OnResultScreen()
        {
            gameLoop.ChangeState(new GameLoopState_Result(gameLoop));
        }

        public override void OnExit()
        {
            disposables.Clear();
        }
    }
}
