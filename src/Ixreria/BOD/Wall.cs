using UnityEngine;

namespace Ixreria.BOD
{
    /// <summary>
    /// The wall that closes a milestone; the player breaks through when fast enough.
    /// </summary>
    public class Wall : MonoBehaviour, IEntity
    {
        public float wallStrength;
        public float minWallStrength;

        public void Construct(Player player)
        {
        }

        /// <summary>
        /// The strength comes from the milestone the wall closes.
        /// </summary>
        public void Initialize(MilestoneConfig milestone)
        {
            wallStrength = milestone.wallStrength;
        }

        public void OnEnterWall(bool isSuccess)
        {
            GameEvents.OnPlayerEnterWall(isSuccess);
        }

        public void OnExitWall()
        {
        }
    }
}
