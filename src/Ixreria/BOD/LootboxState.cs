/*
 * Persisted lootbox bag, where queue holds the rewards not yet drawn and is saved as JSON.
 * onChanged is created lazily by OnChanged, and BroadcastStateChanged emits only after that, so
 * changes made before anyone asks for the stream are not reported.
 */
namespace Ixreria.BOD
{
    using System;
    using UnityEngine;
    using UniRx;
    using UnityEngine.UI;
    using System.Collections.Generic;
    #region Data State

    [System.Serializable]
    public class LootboxState : DataState<LootboxState>
    {
        #region Fields
        #endregion

        #region Properties
        public List<LootboxReward> queue = new List<LootboxReward>();
        /// <summary>
        /// The field is private and lacks SerializeField, so JsonUtility leaves it out of the saved
        /// JSON.
        /// </summary>
        Subject<Unit> onChanged;
        #endregion
        #region Constructors
        public LootboxState() : base() { }

        #endregion

        public override void Initialize(string id)
        {
            dataID = id;
        }

        public override void Save()
        {
            Persistence.Save<LootboxState>(this, ID);
        }

        public static LootboxState Construct()
        {
            // With an empty ID the save key is just "LootboxState".
            return Persistence.Load<LootboxState>("");
        }

        public void BroadcastStateChanged()
        {
            if (onChanged != null)
            {
                onChanged.OnNext(Unit.Default);
            }
        }

        public IObservable<Unit> OnChanged()
        {
            if (onChanged == null)
            {
                onChanged = new Subject<Unit>();
            }

            return onChanged;
        }
    }
    #endregion
}
