/*
 * Holds the persisted lootbox timers: the airdrop-open and carrier-catch times as tick counts in
 * reactive properties, so a tracker can save on each change, plus whether the tutorial airdrop
 * cooldown applies. Save writes the state under its ID through Persistence, and Construct loads
 * one.
 */
using System;
using UniRx;
using UnityEngine;

namespace Ixreria.BOD
{
    [Serializable]
    public class LootboxGiverState : DataState<LootboxGiverState>
    {
        public LongReactiveProperty lastAirdropOpenTime;
        public LongReactiveProperty lastLootboxCarrierCatchTime;
        public bool useTutorialAirdropTime;

        public LootboxGiverState()
        {
            lastAirdropOpenTime = new LongReactiveProperty(0);
            lastLootboxCarrierCatchTime = new LongReactiveProperty(0);
            useTutorialAirdropTime = true;
        }

        public override void Initialize(string id)
        {
            dataID = id;
        }

        public override void Save()
        {
            Persistence.Save<LootboxGiverState>(this, ID);
        }

        public static LootboxGiverState Construct()
        {
            return Persistence.Load<LootboxGiverState>("");
        }
    }
}
