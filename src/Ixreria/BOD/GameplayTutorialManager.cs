/*
 * A singleton that subscribes to every tutorial component in crittersTutorial. When one fires, it
 * stores that type in currentTutorial and raises the static onPlayerTriggerTutorialE event with
 * itself. It also numbers the tutorial steps it broadcasts through AppEvents.
 */
using UniRx;
using UnityEngine;

namespace Ixreria.BOD
{
    public class GameplayTutorialManager : MonoBehaviourSingleton<GameplayTutorialManager>
    {
        public delegate void PlayerTriggerTutorialHandler(GameplayTutorialManager manager);

        public BaseGameplayTutorial[] crittersTutorial;
        public InputBroker input;
        public Spawner spawner;

        public GameplayTutorialType currentTutorial;
        public int tutorialIndex;


        public static event PlayerTriggerTutorialHandler onPlayerTriggerTutorialE;
        public static void OnPlayerTriggerTutorial(GameplayTutorialManager manager)
        {
            if (onPlayerTriggerTutorialE != null)
                onPlayerTriggerTutorialE(manager);
        }


        void Start()
        {
            Initialize();
        }


        void Initialize()
        {
            // Steps are numbered from 1: the first SendTutorialStep reports 1, the second reports
            // 2.
            tutorialIndex = 1;

            for (int i = 0; i < crittersTutorial.Length; i++)
            {
                // These subscriptions end when the manager is disabled and are made only from
                // Start, so re-enabling the manager does not restore them.
                crittersTutorial[i].OnPlayerTriggerTutorial()
                    .TakeUntilDisable(this)
                    .Subscribe(OnTriggerTutorial);
            }
        }

        void OnTriggerTutorial(GameplayTutorialType tutorial)
        {
            currentTutorial = tutorial;
            OnPlayerTriggerTutorial(this);
        }

        public void SendTutorialStep(string ID)
        {
            AppEvents.BroadcastTutorialStep(ID, tutorialIndex);
            tutorialIndex++;
        }
    }
}
