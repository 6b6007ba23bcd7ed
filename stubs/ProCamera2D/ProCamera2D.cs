// Stand-in for ProCamera2D (Com.LuisPedroFonseca.ProCamera2D): the camera follows the influence-weighted average of its targets each frame, keeping its z.
using System.Collections.Generic;
using UnityEngine;

namespace Com.LuisPedroFonseca.ProCamera2D
{
    public class CameraTarget
    {
        public Transform TargetTransform;
        public float TargetInfluenceH = 1f;
        public float TargetInfluenceV = 1f;
    }

    public class ProCamera2D : MonoBehaviour
    {
        private static ProCamera2D instance;

        public static ProCamera2D Instance
        {
            get
            {
                if (instance == null) instance = FindObjectOfType<ProCamera2D>();
                return instance;
            }
        }

        public bool FollowHorizontal = true;
        private readonly List<CameraTarget> targets = new List<CameraTarget>();

        /// <summary>When set, the camera goes to this position instead of following its targets.</summary>
        public Vector3? ExclusiveTargetPosition;

        void Awake()
        {
            if (instance == null) instance = this;
        }

        void OnEnable() => Engine.FrameTick += Follow;
        void OnDisable() => Engine.FrameTick -= Follow;

        public CameraTarget AddCameraTarget(Transform targetTransform, float targetInfluenceH = 1f, float targetInfluenceV = 1f)
        {
            var target = new CameraTarget { TargetTransform = targetTransform, TargetInfluenceH = targetInfluenceH, TargetInfluenceV = targetInfluenceV };
            targets.Add(target);
            return target;
        }

        public CameraTarget GetCameraTarget(Transform targetTransform)
            => targets.Find(t => t.TargetTransform == targetTransform);

        /// <summary>
        /// This stub jumps straight to the influence-weighted average on each engine tick, with no
        /// smoothing, unlike ProCamera2D, which eases the camera toward its targets.
        /// </summary>
        private void Follow()
        {
            if (this == null) { Engine.FrameTick -= Follow; return; }
            Vector3 position = transform.position;
            if (ExclusiveTargetPosition.HasValue)
            {
                Vector3 exclusive = ExclusiveTargetPosition.Value;
                transform.position = new Vector3(exclusive.x, exclusive.y, position.z);
                return;
            }
            float x = 0, y = 0, weightH = 0, weightV = 0;
            foreach (var target in targets)
            {
                if (target.TargetTransform == null) continue;
                Vector3 p = target.TargetTransform.position;
                x += p.x * target.TargetInfluenceH;
                weightH += target.TargetInfluenceH;
                y += p.y * target.TargetInfluenceV;
                weightV += target.TargetInfluenceV;
            }
            if (FollowHorizontal && weightH > 0) position.x = x / weightH;
            // Vertical following cannot be switched off in this stub, unlike ProCamera2D, which
            // has a FollowVertical setting alongside FollowHorizontal.
            if (weightV > 0) position.y = y / weightV;
            transform.position = position;
        }
    }
}
