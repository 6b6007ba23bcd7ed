/*
 * Component on a terrain prefab that stores local positions for aerial enemies, its building and
 * the lootbox carrier; its IEntity methods do nothing.
 */
using System.Collections.Generic;
using UnityEngine;
using Sirenix.OdinInspector;

namespace Ixreria.BOD
{
    public class TerrainConfig : MonoBehaviour, IEntity
    {
        public List<Vector3> aerialPositions = new List<Vector3>();

        public Vector3 buildingPos;
        public Vector3 LootboxPosition;

        public void Construct(Player player) { }
        public void Initialize(MilestoneConfig milestone) {}
    }
}
