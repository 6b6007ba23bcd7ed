/*
 * Base for a vehicle's visuals. Construct attaches the player animation to the vehicle's anchor
 * and remembers its old parent, and Deconstruct puts it back under that parent. Subclasses
 * implement Initialize.
 */
using Sirenix.OdinInspector;
using Spine;
using Spine.Unity;
using UnityEngine;

namespace Ixreria.BOD
{
    public abstract class VehicleView : MonoBehaviour
    {
        [TitleGroup("Components")]
        public PlayerAnimation playerAnim;
        public SkeletonAnimation vehicleAnim;
        public Transform playerAnchor;

        private Transform originalParent;

        public abstract void Initialize();

        public virtual void Construct(PlayerAnimation playerAnim)
        {
            this.playerAnim = playerAnim;
            Snap();
        }

        public void Deconstruct()
        {
            UnSnap();
        }

        public void Snap()
        {
            // The old parent is saved even when there is no anchor, so UnSnap can still restore
            // it. A second Snap would save the anchor in its place.
            originalParent = playerAnim.transform.parent;
            if (playerAnchor != null)
            {
                playerAnim.transform.SetParent(playerAnchor);
                playerAnim.transform.localPosition = Vector3.zero;
                playerAnim.transform.localRotation = Quaternion.identity;
            }
        }

        public void UnSnap()
        {
            playerAnim.transform.SetParent(originalParent);
            // Position and rotation are reset to zero under the restored parent, not to the values
            // the animation had before snapping.
            playerAnim.transform.localPosition = Vector3.zero;
            playerAnim.transform.localRotation = Quaternion.identity;
        }
    }
}
