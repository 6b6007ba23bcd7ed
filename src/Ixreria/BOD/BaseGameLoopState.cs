/*
 * Abstract base for the game loop states. It keeps the owning GameLoop for subclasses, requires
 * enter and exit handlers, and leaves update optional.
 */
using System;

namespace Ixreria.BOD
{
    [Serializable]
    public abstract class BaseGameLoopState : IState
    {
        protected GameLoop gameLoop;

        public BaseGameLoopState(GameLoop gameLoop)
        {
            this.gameLoop = gameLoop;
        }

        public abstract void OnEnter();
        public virtual void OnUpdate() { }
        public abstract void OnExit();
    }
}
