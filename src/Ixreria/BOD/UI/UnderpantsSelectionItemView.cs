/*
 * Fills one carousel slot. A null entry hides the slot's scaler, as used for the empty end slots.
 * An unlocked entry unfreezes the Spine graphic, applies its skin and loops the idle animation; a
 * locked one only tints the graphic black.
 */
using UnityEngine;
using Spine;
using Spine.Unity;

namespace Ixreria.BOD.UI
{
    /// <summary>
    /// Select if index is first or last/ as clamp area view
    /// </summary>
    
    public class UnderpantsSelectionItemView : MonoBehaviour
    {
        public RectTransform rectTransform;
        public Transform scaler;
        public SkeletonGraphic spine;

        public void Initialize(Underpants underpants)
        {
            if (underpants == null) {
                scaler.gameObject.SetActive(false);
                return;
            }
            
            scaler.gameObject.SetActive(true);

            if (underpants.isUnlocked.Value) {
                spine.freeze = false;

                spine.Skeleton.SetSkin(underpants.spineSkin);
                spine.Skeleton.SetSlotsToSetupPose();
                spine.AnimationState.SetAnimation(0, "idle", true);
                spine.LateUpdate();
            }
            else {
                spine.color = Color.black;
            }
        }
    }
}
