/*
 * Keeps an enemy's gravity off until the player comes within distanceToRun on the x axis. It then
 * sets the enemy up with the player and the spawner's milestone and turns gravity back on. When
 * haveTutorial is set and the enemy is running, it fires the tutorial once, the first time the
 * player comes within distanceToTriggerTutorial.
 */
using UnityEngine;
using Sirenix.OdinInspector;

namespace Ixreria.BOD
{
    public class SpecialCritterTutorial : BaseGameplayTutorial
    {
        [ShowIf("haveTutorial", true)]
        public float distanceToTriggerTutorial;

        public float distanceToRun;
        public bool haveTutorial;
        public Player player;
        public Spawner spawner;

        Enemy enemy;

        bool running;
        bool tutorialTriggered;

        public void Start()
        {
            enemy = GetComponent<Enemy>();
            enemy.movement.SetActiveGravity(false);        
        }

        void Update()
        {
            if (!running)
            {
                if (PlayerCloseTo(distanceToRun)) 
                {
                    Run();
                    // The tutorial check waits for the next frame after the run starts.
                    return;
                }
            }
            else if (haveTutorial && !tutorialTriggered)
            {
                if (PlayerCloseTo(distanceToTriggerTutorial))
                {
                    tutorialTriggered = true;
                    TriggerTutorial();
                }
            }                  
        }


        bool PlayerCloseTo(float triggerDistance)
        {
            // Uses a signed x gap, so this is true whenever the player is within the distance
            // behind or anywhere ahead. For example, an enemy at 50, a player at 45 and a distance
            // of 10 give 5 ≤ 10, which is true.
            return transform.position.x - player.transform.position.x <= triggerDistance;
        }

        void Run()
        {
            running = true;
            enemy.Construct(player);
            enemy.Initialize(spawner.milestone);
            enemy.movement.SetActiveGravity(true);
        }
    }
}
