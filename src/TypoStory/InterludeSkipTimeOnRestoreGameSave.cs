using UnityEngine;

namespace TypoStory
{
    //------------------------------------------------------------------------
    [AddComponentMenu("TypoStory/InterludeSkipTimeOnRestoreGameSave")]
    public class InterludeSkipTimeOnRestoreGameSave : MonoBehaviour 
    {
        /// <summary>
        /// Seconds into the clip; converted to normalized time on enable.
        /// </summary>
        public float startTimeOnRestorGameSave;
        private Animator animator;

        //------------------------------------------------------------------------
        void Awake()
        {
            animator = GetComponent<Animator>();
        }

        //------------------------------------------------------------------------
        void OnEnable()
        {
            // On a restored save the interlude starts partway in rather than replaying from the
            // beginning.
            if(SceneController.Instance.JustRestoredGameSave == true)
            {
                // Example: 2 s into a 4 s state gives 0.5. Uses the current state length, so the
                // animator must already be in the intended state.
                float startTime = startTimeOnRestorGameSave/animator.GetCurrentAnimatorStateInfo(0).length;
                animator.Play(0, 0, startTime);
            }
        }
    }
}
