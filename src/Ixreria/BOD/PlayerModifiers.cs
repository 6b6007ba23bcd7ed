/*
 * Keeps a serializable list of player modifiers plus a dictionary that sums the values per type
 * for lookup. The dictionary is not serialized, so an instance restored from data has only the
 * list. GetValue and Add build the dictionary on first use, and Add then updates the list and the
 * dictionary together so both stay in step.
 */
using System;
using System.Collections.Generic;
using Sirenix.OdinInspector;
using UnityEngine;

namespace Ixreria.BOD
{
    [Serializable]
    public class PlayerModifiers
    {
        public List<PlayerModifierConfig> elements = new List<PlayerModifierConfig>();
   
        private Dictionary<PlayerModifierType, float> elementsDict;

        public PlayerModifiers(List<PlayerModifierConfig> elements)
        {
            // Copies the caller's list, so later Add calls do not change it.
            this.elements = new List<PlayerModifierConfig>(elements);
            InitializeDict();
        }
        
        public float? GetValue(PlayerModifierType type)
        {
            if(elementsDict == null)
            {
                InitializeDict();
            }

            // Null marks a type with no entry, as distinct from a stored value of 0.
            float? mod = null;
            if(elementsDict.ContainsKey(type))
            {
                mod = elementsDict[type];
            }
            return mod;
        }

        /// <summary>
        /// Values of a repeated type are summed, as Add does.
        /// </summary>
        void InitializeDict()
        {
            elementsDict = new Dictionary<PlayerModifierType, float>();
            for(int i = 0; i < elements.Count; i ++)
            {
                if(elementsDict.ContainsKey(elements[i].type)) elementsDict[elements[i].type] += elements[i].value;
                else                                           elementsDict.Add(elements[i].type, elements[i].value);
            }
        }

        public void Add(PlayerModifierType type, float value)
        {
            if(elementsDict == null)
            {
                InitializeDict();
            }

            elements.Add(new PlayerModifierConfig(type, value));
            if(elementsDict.ContainsKey(type))       elementsDict[type] += value;
            else                                     elementsDict.Add(type, value);
        }
    }

    
}
