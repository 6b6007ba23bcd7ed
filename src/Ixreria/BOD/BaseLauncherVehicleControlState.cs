/*
 * Gives each launcher control state the LauncherVehicleFSM handed to its constructor, so subclass
 * enter, exit and update hooks can drive that machine.
 */
using System;
using UnityEngine;

namespace Ixreria.BOD
{
    [Serializable]
    public abstract class BaseLauncherVehicleControlState : IState
    {
        protected LauncherVehicleFSM fsm;
        public BaseLauncherVehicleControlState(LauncherVehicleFSM fsm)
        {
            this.fsm = fsm;
        }
        /// <summary>
        /// Empty finalizer; it frees nothing when the state is collected.
        /// </summary>
        ~BaseLauncherVehicleControlState()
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
