using Ixreria.BOD.UI;
using UniRx;
using UnityEngine;

namespace Ixreria.BOD
{
    /// <summary>
    /// Present only in the tutorial run (the HUD looks for it to tell a tutorial run from a normal
    /// one). Each in-run tutorial that GameplayTutorialManager raises pauses the game and opens its
    /// menu; the menu's action button resumes the game and does the tap it points at, its close
    /// button only resumes.
    /// </summary>
    public class GameplayTutorial : MonoBehaviour
    {
        public TimeController timeController;

        void OnEnable()
        {
            GameplayTutorialManager.onPlayerTriggerTutorialE += OnPlayerTriggerTutorial;
        }

        void OnDisable()
        {
            GameplayTutorialManager.onPlayerTriggerTutorialE -= OnPlayerTriggerTutorial;
        }

        void OnPlayerTriggerTutorial(GameplayTutorialManager manager)
        {
            var tutorial = manager.currentTutorial;
            manager.SendTutorialStep(tutorial.ToString());
            timeController.OnPause();
            // Taps on the overlay must not reach the run while it waits.
            manager.input.isEnabled = false;

            switch (tutorial)
            {
                case GameplayTutorialType.JumpCharge:
                    TutorialJumpChargeMenu.Open().view.actionButton.OnClickAsObservable().First()
                        .Subscribe(_ => { TutorialJumpChargeMenu.FadeOut(); Resume(manager, true); });
                    break;
                case GameplayTutorialType.SpringBoots:
                    TutorialSpringBootsMenu.Open().view.close.OnClickAsObservable().First()
                        .Subscribe(_ => { TutorialSpringBootsMenu.FadeOut(); Resume(manager, false); });
                    break;
                default:
                    TutorialGameplayMenu.FadeIn(tutorial);
                    TutorialGameplayMenu.Instance.view.actionButton.OnClickAsObservable().First()
                        .Subscribe(_ => { TutorialGameplayMenu.FadeOut(); Resume(manager, true); });
                    break;
            }
        }

        void Resume(GameplayTutorialManager manager, bool isAction)
        {
            timeController.OnResume();
            manager.input.isEnabled = true;
            if (isAction) manager.input.SetInputDown(InputCommand.Action);
        }
    }
}
