// Replacement for ProCamera2D: the camera's y follows its targets (this game's camera does not follow sideways).
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Com.LuisPedroFonseca.ProCamera2D
{
    public class CameraTarget
    {
        public Transform TargetTransform;
        public Vector2 TargetOffset;
    }

    public class ProCamera2D : MonoBehaviour
    {
        private readonly List<CameraTarget> targets = new List<CameraTarget>();

        /// <summary>
        /// Both influences and the duration are ignored here, while ProCamera2D weights each target
        /// by its influence and eases it in over the duration.
        /// </summary>
        public CameraTarget AddCameraTarget(Transform targetTransform, float targetInfluenceH, float targetInfluenceV, float duration)
        {
            CameraTarget target = new CameraTarget { TargetTransform = targetTransform };
            targets.Add(target);
            return target;
        }

        public CameraTarget GetCameraTarget(Transform target)
        {
            return targets.FirstOrDefault(t => ReferenceEquals(t.TargetTransform, target));
        }

        public void RemoveAllCameraTargets()
        {
            targets.Clear();
        }

        private void LateUpdate()
        {
            if (targets.Count > 0)
                transform.position = new Vector3(transform.position.x, targets.Average(t => t.TargetTransform.position.y + t.TargetOffset.y), transform.position.z);
        }
    }
}
