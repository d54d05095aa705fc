/*
 * Animation-event target that calls InterludeStateManager.NotifyInterludeEnd, which reports the
 * chapter fade-in complete and resets the state to None.
 */
using UnityEngine;

namespace TypoStory
{
    [AddComponentMenu("TypoStory/InterludeAnimationEvent_InterludeEnd")]
    [ExecuteInEditMode]
    public class InterludeAnimationEvent_InterludeEnd : MonoBehaviour
    {
        //------------------------------------------------------------------------
        #region Methods
        public void InterludeEnd()
        {
            InterludeStateManager.Instance.NotifyInterludeEnd();
        }
        #endregion
    }
}
