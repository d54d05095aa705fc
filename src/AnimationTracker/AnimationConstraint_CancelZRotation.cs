using UnityEngine;

namespace AnimationTracker
{
    /// <summary>
    /// Z回転を常に制限しゼロにするコンストレイント
    /// </summary>
	[AddComponentMenu("AnimationTracker/AnimationConstraint_CancelZRotation")]
    public class AnimationConstraint_CancelZRotation : MonoBehaviour
    {
        /// <summary>
        /// Runs in LateUpdate so it overrides rotation set by animation this frame.
        /// </summary>
        void LateUpdate()
        {
            if (selsavio.gkTime.Paused)
                return;
            // World-space angles, so the roll is cancelled in world space.
            Vector3 worldEuler = transform.eulerAngles;
            worldEuler.z = 0;
            transform.eulerAngles = worldEuler;
        }
    }
}
