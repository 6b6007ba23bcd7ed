namespace Ixreria
{
    /// <summary>
    /// A state of a MonoBehaviourFSM: entered once, updated every frame while active, exited once.
    /// </summary>
    public interface IState
    {
        void OnEnter();
        void OnUpdate();
        void OnExit();
    }
}
