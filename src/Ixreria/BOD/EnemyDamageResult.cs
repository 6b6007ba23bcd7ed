using UnityEngine;

namespace Ixreria.BOD
{
    /// <summary>
    /// A hit on an enemy: what hit it, where, and whether the player took its vehicle.
    /// </summary>
    public class EnemyDamageResult
    {
        public DamageSource source;
        public Vector3 position;
        public bool isEnemyCaptured;

        public EnemyDamageResult(DamageSource source, Vector3 position, bool isEnemyCaptured)
        {
            this.source = source;
            this.position = position;
            this.isEnemyCaptured = isEnemyCaptured;
        }
    }
}
