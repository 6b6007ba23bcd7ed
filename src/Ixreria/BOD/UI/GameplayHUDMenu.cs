/*
 * A gameplay HUD menu that wires four child views. Construct hands them the player, tracker and
 * spawn controller, and Initialize then starts them and connects the pause button to
 * GameEvents.OnPaused. Construct must come first, because each view's Initialize reads what it
 * stored. While a GameplayTutorial exists in the scene, back does nothing.
 */
using Ixreria.MenuSystem;
using UniRx;

namespace Ixreria.BOD.UI
{
    public class GameplayHUDMenu : Menu<GameplayHUDMenu>
    {
        public GameplayHUDView hudView;
        public JumpChargeView jumpChargeView;
        public BoosterView boosterView;
        public GameplayProgressView progressView;

        bool isTutorial;

        public void Construct(Player player, GameplayTracker gameplayTracker, SpawnController spawnController)
        {
            jumpChargeView.Construct(player.jump, player.vehicleController.defaultVehicleControl);
            hudView.Construct(player, gameplayTracker, spawnController);
            boosterView.Construct(player.booster);
            progressView.Construct(gameplayTracker, spawnController);
        }

        public void Initialize(Underpants underpants)
        {
            // Decided on each Initialize by searching the scene; the same flag also hides the HUD
            // view's pause button.
            isTutorial = FindObjectOfType<GameplayTutorial>() != null;

            jumpChargeView.Initialize();
            hudView.Initialize(underpants, isTutorial);
            boosterView.Initialize();
            progressView.Initialize();

            SubscribeObserver();
        }

        void SubscribeObserver()
        {
            hudView.pause.OnClickAsObservable()
                .TakeUntilDisable(this)
                .Subscribe(_ => Pause());
        }

        void Pause()
        {
            GameEvents.OnPaused();
        }

        public override void OnBackPressed()
        {
            if(!isTutorial)
                Pause();
        }
    }
}
