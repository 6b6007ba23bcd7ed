// Stand-in for the Spine Unity runtime (Spine.Unity): skeleton components whose animation state runs on placeholder data and advances each frame.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Spine.Unity
{
    /// <summary>A skeleton in the scene. dataPath names its placeholder data (a TextAsset under Resources).</summary>
    public class SkeletonAnimation : MonoBehaviour
    {
        public string dataPath = "";
        [SerializeField] protected string _animationName = "";
        public bool loop;
        /// <summary>Advance with unscaled time, so the skeleton keeps playing while the game is paused.</summary>
        public bool ignoreTimeScale;

        [NonSerialized] public AnimationState state;

        public AnimationState AnimationState
        {
            get
            {
                Initialize();
                return state;
            }
        }

        void Awake() => Initialize();
        void OnEnable() => Engine.FrameTick += Tick;
        void OnDisable() => Engine.FrameTick -= Tick;

        /// <summary>Builds the state from the data and starts the starting animation, if any.</summary>
        private void Initialize()
        {
            if (state != null) return;
            state = new AnimationState(new SkeletonData(dataPath));
            if (!string.IsNullOrEmpty(_animationName)) state.SetAnimation(0, _animationName, loop);
        }

        private void Tick()
        {
            if (this == null) { Engine.FrameTick -= Tick; return; }
            AnimationState.Update(ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime);
        }
    }

    /// <summary>A skeleton drawn in the UI. dataPath names its placeholder data; a frozen one does not advance.</summary>
    public class SkeletonGraphic : MaskableGraphic
    {
        public string dataPath = "";
        public bool freeze;

        private AnimationState state;
        private Skeleton skeleton;

        public AnimationState AnimationState
        {
            get
            {
                Initialize();
                return state;
            }
        }

        public Skeleton Skeleton
        {
            get
            {
                Initialize();
                return skeleton;
            }
        }

        protected override void Awake() => Initialize();
        protected override void OnEnable() => Engine.FrameTick += Tick;
        protected override void OnDisable() => Engine.FrameTick -= Tick;

        private void Initialize()
        {
            if (state != null) return;
            state = new AnimationState(new SkeletonData(dataPath));
            skeleton = new Skeleton();
        }

        private void Tick()
        {
            if (this == null) { Engine.FrameTick -= Tick; return; }
            if (!freeze) AnimationState.Update(Time.deltaTime);
        }

        /// <summary>Applies the animation to the mesh; there is no mesh here, so nothing to do.</summary>
        public void LateUpdate() { }
    }
}
