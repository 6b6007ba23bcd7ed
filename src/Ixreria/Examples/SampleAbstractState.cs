/*
 * Base for the sample states: keeps the owning SampleFSM for subclasses and makes OnUpdate an
 * optional no-op override.
 */
namespace Ixreria.Examples
{
    public abstract class SampleAbstractState : IState
    {
        protected SampleFSM fsm;

        public SampleAbstractState(SampleFSM fsm)
        {
            this.fsm = fsm;
        }

        public abstract void OnEnter();
        public virtual void OnUpdate()
        {
        }
        public abstract void OnExit();
    }
}
