/*
 * On entry it pauses time, stops all sound effects and opens the pause menu. Resume returns to the
 * state that was active before the pause, and quit goes to the exit state. Leaving by either path
 * runs OnExit, which resumes time.
 */
using Ixreria.BOD.UI;
using UniRx;
using UnityEngine;

namespace Ixreria.BOD
{
    public class GameLoopState_Pause : BaseGameLoopState
    {
        TimeController timeController;
        CompositeDisposable disposables = new CompositeDisposable();

        public GameLoopState_Pause(GameLoop gameLoop) : base(gameLoop)
        {
            timeController = gameLoop.player.timeController;
        }

        public override void OnEnter()
        {
            timeController.OnPause();
            MonoBehaviourSingleton<AudioPlayer>.Instance.StopAllSFX();
            PauseMenu.Open(OnResume, OnQuitGame);
        }

        void OnResume()
        {
            gameLoop.ChangeState(gameLoop.previousState);
        }

        void OnQuitGame()
        {
            gameLoop.ChangeState(new GameLoopState_ExitGame(gameLoop));
        }

        public override void OnExit()
        {
            timeController.OnResume();
            disposables.Clear();
        }
    }
}
