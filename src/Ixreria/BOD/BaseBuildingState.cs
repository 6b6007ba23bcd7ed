/*
 * Building states keep the machine given at construction, and subclasses must implement enter and
 * exit.
 */
using System;
using Ixreria.BOD;
using UnityEngine;

namespace Ixreria.BOD
{
    [Serializable]
    public abstract class BaseBuildingState : IState
    {
        protected BuildingFSM fsm;
        
        public BaseBuildingState(BuildingFSM fsm)
        {
            this.fsm = fsm;
        }
        
        ~BaseBuildingState() { }

        public abstract void OnEnter();
        
        /// <summary>
        /// Does nothing unless overridden, so states without per-frame work can skip it.
        /// </summary>
        public virtual void OnUpdate()
        {
        }
        
        public abstract void OnExit();
    }

}
