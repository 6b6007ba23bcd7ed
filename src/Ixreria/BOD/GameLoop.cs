/*
 * Top-level state machine for one run. Construct injects the player and tracker, then Initialize
 * subscribes to the pause events and enters the None state, which chains into Launch and then
 * Play. A pause request switches to the pause state only while isPausable is true. The enable and
 * disable pause events only flip that flag.
 */
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.UI;

namespace Ixreria.BOD
{
    public class GameLoop : MonoBehaviourFSM
    {
        [Title("Properties")]
        [ReadOnly] public bool isPausable = true;

        [Title("Injectable Components")]
        [ReadOnly] public Player player;
        [ReadOnly] public GameplayTracker tracker;

        [Title("Temp & Debug")]
        [Title("Game Over Components")]
        public GameObject gameOverPanel;

        public Button restartButton;

        /// <summary>
        /// Must run before Initialize, because the states created from there read player and
        /// tracker in their constructors.
        /// </summary>
        public void Construct(Player player, GameplayTracker tracker)
        {
            this.player = player;
            this.tracker = tracker;
        }

        public override void Initialize()
        {
            SubscribeListener();
            ChangeState(new GameLoopState_None(this));
        }

        /// <summary>
        /// Removes the handlers from the static events, so a destroyed loop no longer receives
        /// them.
        /// </summary>
        private void OnDestroy()
        {
            GameEvents.onPausedE -= OnPause;
            GameEvents.onEnablePauseE -= OnEnablePause;
            GameEvents.onDisablePauseE -= OnDisablePause;
        }

        private void SubscribeListener()
        {
            GameEvents.onPausedE += OnPause;
            GameEvents.onEnablePauseE += OnEnablePause;
            GameEvents.onDisablePauseE += OnDisablePause;
        }

        private void OnPause()
        {
            if (!isPausable) { return; }
            // Each pause request builds a new pause state. Resuming from it returns to the FSM's
            // previousState.
            ChangeState(new GameLoopState_Pause(this));
        }

        private void OnDisablePause()
        {
            isPausable = false;
        }

        private void OnEnablePause()
        {
            isPausable = true;
        }
    }
}
