/*
 * Describes what can be spawned and draws spawn IDs from weighted lists. The entity spawn configs
 * pair an ID with a weight, and their GetID fills the inspector dropdown with the names of assets
 * in the Resources folder for ground enemies, aerial enemies or buildings. SpawnConfigList takes
 * any IRollable entries, such as these configs or terrain configs, and hands out IDs through a
 * ticket stock that refills once used up. As a result, an entry with weight 3 comes up three times
 * per cycle.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Sirenix.OdinInspector;

namespace Ixreria.BOD
{
    [Serializable]
    public class EntitySpawnConfig : IRollable
    {
        [ValueDropdown("GetID")]
        public string id;
        public float weight;

        public string ID { get { return id; } }
        public float Weight { get { return weight; } }

        public EntitySpawnConfig() {}
        public EntitySpawnConfig(string id, float weight)
        {
            this.id = id;
            this.weight = weight;
        }

        /// <summary>
        /// The base config offers no IDs to the dropdown; subclasses override this.
        /// </summary>
        public virtual string[] GetID()
        {
            return new string[0];
        }
    }

    [Serializable]
    public class GroundEnemySpawnConfig : EntitySpawnConfig
    {
        /// <summary>
        /// Each subclass declares its own cache, so the three folders' name lists stay separate,
        /// and later calls reuse the first result.
        /// </summary>
        protected static string[] __ids;
        public override string[] GetID()
        {
            if(__ids == null) __ids = Resources.LoadAll("GroundEnemy").Select(x => x.name).ToArray();

            return __ids;
        }
    }
    [Serializable]
    public class AerialEnemySpawnConfig : EntitySpawnConfig
    {
        protected static string[] __ids;
        public override string[] GetID()
        {
            if(__ids == null) __ids = Resources.LoadAll("AerialEnemy").Select(x => x.name).ToArray();

            return __ids;
        }
    }

    [Serializable]
    public class BuildingSpawnConfig : EntitySpawnConfig
    {
        protected static string[] __ids;
        public override string[] GetID()
        {
            if(__ids == null) __ids = Resources.LoadAll("Building").Select(x => x.name).ToArray();

            return __ids;
        }
    }


    /// <summary>
    /// Weighted draw without replacement: each entry gets weight tickets, a draw removes one, and
    /// all refill when no count is above zero.
    /// </summary>
    [Serializable]
    public class SpawnConfigList
    {
        bool StockEmpty 
        { 
            get
            {
                // Besides reporting, the getter creates the stock array on first use and reports
                // it empty, which makes the first Next restock from the weights.
                if(stocks == null)
                {
                    stocks = new float[list.Count];
                    return true;
                }
                else
                {
                    for(int i = 0; i < stocks.Length; i++)
                    {
                        if(stocks[i] > 0) return false;
                    }
                    return true;
                }
            }
        }
        public List<IRollable> list;
        float[] stocks;
        public SpawnConfigList(List<IRollable> list)
        {
            this.list = list;
        }

        public string Next
        {
            get
            {
                // An empty list, or one whose weights are all zero, gives an empty id.
                if(list.Count == 0) return string.Empty;

                CheckStock();
                // Checked again after restocking because weights that are all zero or below leave
                // no tickets, and RandomIndex would then never find one.
                if(StockEmpty) return string.Empty;
                return list[RandomIndex].ID;
            }
        }

        int RandomIndex
        {
            get
            {
                int i = 0;
                float stock = 0;
                // Retries until it lands on an entry with tickets left; a fractional weight's last
                // part counts as a whole ticket.
                do
                {
                    i = UnityEngine.Random.Range(0, stocks.Length);
                    stock = stocks[i];
                }
                while(stock <= 0);

                stocks[i] --;
                return i;
            }
        }

        void CheckStock()
        {
            if(StockEmpty) Restock();
        }
        
        /// <summary>
        /// Weights 2 and 1 give stocks of 2 and 1, so three draws (two of the first ID and one of
        /// the second, in random order) pass before the next restock.
        /// </summary>
        void Restock()
        {
            for(int i = 0; i < list.Count; i++)
            {
                stocks[i] = list[i].Weight;
            }
        }
    }

    [Serializable]
    public class TerrainSpawnConfig : IRollable
    {
        public TerrainConfig config;
        public float weight;
        /// <summary>
        /// The ID drawn for a terrain is the name of its TerrainConfig asset.
        /// </summary>
        public string ID { get { return config.name; } }
        public float Weight { get { return weight; } }
    }

    [Serializable]
    public class WallSpawnConfig
    {
        public Wall wallPrefab;
        public int terrainAmt;
        public float breakLimit;
    }
}
