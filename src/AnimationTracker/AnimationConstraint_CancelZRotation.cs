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
            // Uses world-space angles despite the variable name, so the roll is cancelled in world
            // space.
            Vector3 localEuler = transform.eulerAngles;
            localEuler.z = 0;
            transform.eulerAngles = localEuler;
        }
    }
}
