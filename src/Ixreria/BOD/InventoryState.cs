/*
 * Persisted coin, gem and booster counts, stored as JSON by Persistence. Construct loads with an
 * empty ID, so the save key is just the type name. When nothing is stored, the constructor's zeros
 * are kept.
 */
namespace Ixreria.BOD
{
    using UnityEngine;
    using UniRx;

    #region Data State

    [System.Serializable]
    public class InventoryState : DataState<InventoryState>
    {
        #region Fields
        public FloatReactiveProperty coins;
        public FloatReactiveProperty gems;
        public IntReactiveProperty[] boosters;
        #endregion

        public InventoryState() : base()
        {
            coins = new FloatReactiveProperty(0);
            gems = new FloatReactiveProperty(0);
            // There are three slots because Inventory indexes them by casting BoosterType to int,
            // so every booster type used needs a slot here.
            boosters = new IntReactiveProperty[3] { new IntReactiveProperty(0), new IntReactiveProperty(0), new IntReactiveProperty(0) };
        }

        public override void Initialize(string id)
        {
            dataID = id;
        }

        public override void Save()
        {
            Persistence.Save<InventoryState>(this, ID);
        }

        public static InventoryState Construct()
        {
            return Persistence.Load<InventoryState>("");
        }
    }
    #endregion
}
