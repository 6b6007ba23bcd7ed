using UnityEngine;

namespace Ixreria.BOD
{
    /// <summary>
    /// The castle's boss: each hit of the player takes one point of the saved boss health.
    /// </summary>
    public class Boss : MonoBehaviour
    {
        public bool IsDefeated => Blackboard.GameplayProgress.bossHealth.Value <= 0;

        public void Construct(Player player)
        {
        }

        public void Damaged()
        {
            if (IsDefeated) return;

            Blackboard.GameplayProgress.bossHealth.Value--;
            if (IsDefeated)
            {
                GameEvents.OnDefeatBoss();
            }
        }
    }
}
