/*
 * Holds a tutorial type and pushes it through a UniRx subject whenever a subclass calls
 * TriggerTutorial; listeners get that subject from OnPlayerTriggerTutorial.
 */
using UniRx;
using UnityEngine;

namespace Ixreria.BOD
{
    public class BaseGameplayTutorial : MonoBehaviour
    {
        public GameplayTutorialType tutorialType;

        Subject<GameplayTutorialType> onPlayerTriggerTutorial = new Subject<GameplayTutorialType>();


        protected void TriggerTutorial()
        {
            if (onPlayerTriggerTutorial != null)
                onPlayerTriggerTutorial.OnNext(tutorialType);
        }


        public Subject<GameplayTutorialType> OnPlayerTriggerTutorial()
        {            
            // Recreates the subject if it was set to null, so callers get a usable subject.
            return onPlayerTriggerTutorial ?? (onPlayerTriggerTutorial = new Subject<GameplayTutorialType>());
        }
    }
}
