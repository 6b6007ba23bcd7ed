namespace Ixreria.BOD
{
    /// <summary>
    /// A building's state machine: standing until the hero hits it, then collapsed.
    /// </summary>
    public class BuildingFSM : MonoBehaviourFSM
    {
        public Building building;

        public override void Initialize()
        {
            ChangeState(new BuildingState_Standing(this));
        }
    }
}
