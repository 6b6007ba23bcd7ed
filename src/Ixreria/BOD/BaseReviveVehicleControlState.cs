/*
 * Each revive control state keeps the ReviveVehicleFSM passed at construction, which its
 * subclasses' enter, exit and update hooks use to reach their machine.
 */
using System;
using UnityEngine;

namespace Ixreria.BOD
{
    [Serializable]
    public abstract class BaseReviveVehicleControlState : IState
    {
        /// <summary>
        /// Set only by the constructor, then shared by every override in the subclass.
        /// </summary>
        protected ReviveVehicleFSM fsm;
        public BaseReviveVehicleControlState(ReviveVehicleFSM fsm)
        {
            this.fsm = fsm;
        }
        ~BaseReviveVehicleControlState()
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
