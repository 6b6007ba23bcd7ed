namespace Ixreria.BOD
{
    /// <summary>
    /// A spawned piece of the world: it gets the player, then the milestone it is spawned in.
    /// </summary>
    public interface IEntity
    {
        void Construct(Player player);
        void Initialize(MilestoneConfig milestone);
    }
}
