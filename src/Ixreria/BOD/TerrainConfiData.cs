/*
 * Plain serializable data for castles and their milestones. A CastleConfig joins a castle's meta
 * record, which lists milestone IDs and the boss's health, with the resolved milestone configs,
 * and it forwards ID and BossHp to the meta. Each MilestoneConfig holds one stage's spawn table
 * name, its terrain length in units (GroundLengthData scales it by the gameplay terrain length),
 * slow values, wall strength and base coin drop.
 */
using System;
using UnityEngine;

namespace Ixreria.BOD 
{
    [Serializable]
    public class CastleConfig : IDataModel
    {
        public CastleMetaConfig meta;
        public MilestoneConfig[] milestones;

        public string ID { get{ return meta.ID; } }
        public float BossHp { get{ return meta.bossHp; } }

        public CastleConfig(CastleMetaConfig meta, MilestoneConfig[] milestones)
        {
            this.meta = meta;
            this.milestones = milestones;
        }
    }

    [Serializable]
    public class CastleMetaConfig : IDataModel
    {
        public string G2U_ID;
        public string[] milestoneIds;
        public float bossHp;
        public string ID { get{ return G2U_ID; } }

    }

    [Serializable]
    public class MilestoneConfig : IDataModel
    {
        public string G2U_ID;
        public string spawnTable;
        public int terrainLength;
        public float normalSlow;
        public float buildingSlow;
        public float soldierSlow;
        public float slopeSlow;
        public float flatSlow;
        public float wallStrength;
        public float baseCoinDrop;

        public string ID { get{ return G2U_ID; } }
    }
}
