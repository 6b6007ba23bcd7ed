/*
 * Persisted unlock flag and modifier levels for one pair. The fields are created only in
 * Initialize, which Persistence.Load calls when nothing is saved. Loaded objects get them from
 * JSON instead.
 */
namespace Ixreria.BOD
{
    using UnityEngine;
    using UniRx;

    [System.Serializable]
    public class UnderpantsState : DataState<UnderpantsState>
    {
        public BoolReactiveProperty isUnlocked;
        public IntReactiveProperty[] modifierLevels;

        public override void Initialize(string id)
        {
            dataID = id;
            isUnlocked = new BoolReactiveProperty(false);
            // The slot count comes from a global constant, not from how many modifiers the pair's
            // config lists.
            modifierLevels = new IntReactiveProperty[GlobalConstants.Systems.UnderpantsModifierNum];
            for (int i = 0; i < modifierLevels.Length; i++)
            {
                modifierLevels[i] = new IntReactiveProperty(0);
            }
        }
        public override void Save()
        {
            Persistence.Save<UnderpantsState>(this, ID);
        }
    }
}
