/*
 * Serializable pair of a player modifier type and its value, with an empty constructor for
 * creation without arguments.
 */
using Sirenix.OdinInspector;
using UnityEngine;

namespace Ixreria.BOD
{
    [System.Serializable]
    public class PlayerModifierConfig
    {
        public PlayerModifierType type;
        public float              value;

        public PlayerModifierConfig() {}
        public PlayerModifierConfig(PlayerModifierType type, float value)
        {
            this.type = type;
            this.value = value;
        }
    }


}
