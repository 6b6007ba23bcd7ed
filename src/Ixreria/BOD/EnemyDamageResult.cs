using UnityEngine;

namespace Ixreria.BOD
{
    /// <summary>
    /// A hit on an enemy; of what the resolver reports, only what hit it is kept.
    /// </summary>
    public class EnemyDamageResult
    {
        public DamageSource source;

        public EnemyDamageResult(DamageSource source, Vector3 position, bool isEnemyCaptured)
        {
            this.source = source;
        }
    }
}
