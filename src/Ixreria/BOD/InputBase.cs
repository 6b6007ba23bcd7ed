using UnityEngine;

namespace Ixreria.BOD
{
    /// <summary>
    /// A source of input commands, handed the broker it reports to.
    /// </summary>
    public abstract class InputBase : MonoBehaviour
    {
        protected InputBroker inputBroker;

        public void Construct(InputBroker inputBroker)
        {
            this.inputBroker = inputBroker;
        }
    }
}
