/*
 * Holds one modifier level, starting at 0.
 */
namespace Ixreria.BOD
{
    using UnityEngine;
    using UniRx;

    [System.Serializable]
    public class UnderpantsModifierState
    {
        public IntReactiveProperty level = new IntReactiveProperty(0);

        public UnderpantsModifierState()
        {
            this.level = new IntReactiveProperty(0);
        }
    }
}
