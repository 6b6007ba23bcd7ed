/*
 * Each frame, once Construct has supplied the player and spawner, this scans the active children
 * of the critter and building groups under EntityParents. Every one lying more than distanceBehind
 * to the player's left is handed to the spawner's Recycle.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Ixreria.BOD
{
    /// <summary>
    /// Sends the critters and buildings that the hero has left behind back to the pool; terrains
    /// and walls are recycled by the spawner.
    /// </summary>
    public class EntityRecycler : MonoBehaviour
    {
        public float distanceBehind = 20f;

        Transform playerTransform;
        EntitySpawner spawner;
        readonly List<GameObject> behind = new List<GameObject>();

        static readonly EntityType[] recycledTypes = { EntityType.GroundEnemy, EntityType.AerialEnemy, EntityType.Building };

        public void Construct(Transform playerTransform, EntitySpawner spawner)
        {
            this.playerTransform = playerTransform;
            this.spawner = spawner;
        }

        void Update()
        {
            if (playerTransform == null) { return; }

            behind.Clear();
            foreach (var type in recycledTypes)
            {
                var parent = EntityParents.Instance.transform.Find(type.ToString());
                if (parent == null) { continue; }
                foreach (Transform entity in parent)
                {
                    // With the player at x = 100 and distanceBehind 20, an active entity at x = 79
                    // is recycled and one at x = 80 is kept.
                    if (entity.gameObject.activeSelf && entity.position.x < playerTransform.position.x - distanceBehind)
                    {
                        behind.Add(entity.gameObject);
                    }
                }
            }
            // Recycling runs only after the scan, so no group's children change while they are
            // being enumerated.
            foreach (var entity in behind)
            {
                spawner.Recycle(entity);
            }
        }
    }
}
