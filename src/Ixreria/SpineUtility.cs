/*
 * Extension shortcuts on SkeletonAnimation that set or queue a named animation on track 0 and
 * return the resulting TrackEntry.
 */
using UnityEngine;
using Spine;
using Spine.Unity;
using Sirenix.OdinInspector;

namespace Ixreria
{
    public static class SpineUtility
    {
        public static TrackEntry SetAnimation (this SkeletonAnimation skelAnim, string animationName, bool isLooping)
        {
            var entry = skelAnim.AnimationState.SetAnimation (0, animationName, isLooping);
            return entry;
        }

        public static TrackEntry AddAnimation (this SkeletonAnimation skelAnim, string animationName, bool isLooping, float delay = 0)
        {
            // delay is passed to Spine's AddAnimation unchanged.
            var entry = skelAnim.AnimationState.AddAnimation (0, animationName, isLooping, delay);
            return entry;
        }
    }
}
