/*
 * Describes spawn choices for one entity kind and turns them into rollable lists. Normal spawns
 * choose between the Empty and Normal IDs, weighted by two inspector fields. Each subclass
 * converts its own special configs and appends an Empty entry weighted by emptySpecialWeight. Both
 * lists are built on first read and cached, so weight changes after that read are not seen.
 * RandomizedSpawnConfig and SpawnElement carry the rolled result of one chunk to the spawner.
 */
using System.Collections.Generic;
using Sirenix.OdinInspector;
using UnityEngine;

namespace Ixreria.BOD
{
    [System.Serializable]
    public abstract class BaseEntitySpawnTable
    {
        [TitleGroup("Normal Spawn")]
        public float emptyNormalWeight;
        public float normalWeight;
        
        [TitleGroup("Special Spawn")]
        public float emptySpecialWeight;
        
        protected List<IRollable> __normals;
        protected List<IRollable> __specials;
        
        protected const string EmptyID  = "Empty";
        protected const string NormalID = "Normal";
        
        public abstract List<IRollable> Specials { get; }
        
        /// <summary>
        /// With emptyNormalWeight 0 and normalWeight 1 the list holds only Normal; with both at
        /// zero it is empty.
        /// </summary>
        public List<IRollable> Normals {
            get {
                if(__normals == null) {
                    __normals = new List<IRollable>();
                    Add(__normals, EmptyID, emptyNormalWeight);
                    Add(__normals, NormalID, normalWeight);
                }

                return __normals;
            }
        }

        protected void Add(List<IRollable> source, string ID, float weight)
        {
            // Zero or negative weights leave the entry out of the list.
            if(weight <= 0) return;
            source.Add(new EntitySpawnConfig(ID, weight));
        }
    }

    [System.Serializable]
    public class GroundEnemySpawnTable : BaseEntitySpawnTable
    {
        public List<GroundEnemySpawnConfig> specials;
        
        public override List<IRollable> Specials {
            get {
                if(__specials == null)
                {
                    // The converted special configs come first, and the Empty entry, if its weight
                    // is positive, is appended after them.
                    __specials = Converter.Convert(specials);
                    Add(__specials, EmptyID, emptySpecialWeight);
                }
                return __specials;
            }
        }

    }

    [System.Serializable]
    public class AerialEnemySpawnTable : BaseEntitySpawnTable
    {
        public List<AerialEnemySpawnConfig> specials;
        
        public override List<IRollable> Specials
        {
            get
            {
                if (__specials == null)
                {
                    __specials = Converter.Convert(specials);
                    Add(__specials, EmptyID, emptySpecialWeight);
                }
                return __specials;
            }
        }
    }
    
    [System.Serializable]
    public class BuildingSpawnTable : BaseEntitySpawnTable
    {
        public List<BuildingSpawnConfig> specials;
        
        public override List<IRollable> Specials
         {
            get
            {
                if (__specials == null)
                {
                    __specials = Converter.Convert(specials);
                    Add(__specials, EmptyID, emptySpecialWeight);
                }
                return __specials;
            }
        }
    }

    [System.Serializable]
    public class RandomizedSpawnConfig
    {
        public TerrainConfig terrain;
        public List<SpawnElement> elements;
        
        public RandomizedSpawnConfig(TerrainConfig terrain, List<SpawnElement> elements)
        {
            this.terrain = terrain;
            this.elements = elements;
        }
    }

    [System.Serializable]
    public class SpawnElement
    {
        public EntityType type;
        public string ID;
        /// <summary>
        /// Position relative to the chunk's terrain; Spawner turns it into a world position through
        /// that terrain's transform.
        /// </summary>
        public Vector3 localPos;

        public SpawnElement(EntityType type, string ID, Vector3 localPos)
        {
            this.type = type;
            this.ID = ID;
            this.localPos = localPos;
        }
    }
}
