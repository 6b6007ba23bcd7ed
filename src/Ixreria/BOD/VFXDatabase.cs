/*
 * Keeps a lookup from effect ID to AutoRecycleParticle prefab that Unity can save. The dictionary
 * is copied into two parallel lists before serialization and rebuilt from them after loading.
 */
using Sirenix.OdinInspector;
using System.Collections.Generic;
using UnityEngine;

namespace Ixreria.BOD
{
    [CreateAssetMenu(menuName = "BoD/VFX Database")]
    public class VFXDatabase : ScriptableObject, ISerializationCallbackReceiver
    {
        [System.NonSerialized] [ShowInInspector]
        public Dictionary<string, AutoRecycleParticle> vfxDictionary = new Dictionary<string, AutoRecycleParticle>();
        
        [SerializeField, HideInInspector] List<string> vfxKeys = new List<string>();
        [SerializeField, HideInInspector] List<AutoRecycleParticle> vfxValue = new List<AutoRecycleParticle>();
        
        public GameObject GetVFX(string vfxID)
        {
            // Unknown IDs give null instead of throwing.
            if(!vfxDictionary.ContainsKey(vfxID)) return null;
            
            return vfxDictionary[vfxID].gameObject;
        }

        #region Dictionary Data Manipulation
        
        public void OnAfterDeserialize() {
            vfxDictionary = new Dictionary<string, AutoRecycleParticle>();
            // Pairs entries only up to the shorter list; a repeated key makes Dictionary.Add
            // throw.
            for (int i = 0; i != Mathf.Min(vfxKeys.Count, vfxValue.Count); i++)
                vfxDictionary.Add(vfxKeys[i], vfxValue[i]);
        }

        public void OnBeforeSerialize() {
            // Clearing first keeps the lists an exact mirror of the dictionary.
            vfxKeys.Clear();
            vfxValue.Clear();
            
            foreach(KeyValuePair<string, AutoRecycleParticle> kvp in vfxDictionary) {
                vfxKeys.Add(kvp.Key);
                vfxValue.Add(kvp.Value);
            }
        }
        
        #endregion
    }
}
