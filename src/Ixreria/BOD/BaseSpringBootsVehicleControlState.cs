/*
 * Gives each spring boots control state the SpringBootsVehicleFSM passed to its constructor, so
 * subclass enter, exit and update hooks can reach their machine.
 */
using System;
using UnityEngine;

namespace Ixreria.BOD
{
    [Serializable]
    public abstract class BaseSpringBootsVehicleControlState : IState
    {
        protected SpringBootsVehicleFSM fsm;
        public BaseSpringBootsVehicleControlState(SpringBootsVehicleFSM fsm)
        {
            this.fsm = fsm;
        }
        /// <summary>
        /// Empty finalizer; it performs no cleanup.
        /// </summary>
        ~BaseSpringBootsVehicleControlState()
        {
        }
        #region IState

        public abstract void OnEnter();
        public abstract void OnExit();
        public virtual void OnUpdate()
        {

        }

        #endregion
    }
}
