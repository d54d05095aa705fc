/*
 * Animation-event target that forwards the event to SceneController to load the next chapter; the
 * SceneController singleton must exist.
 */
using UnityEngine;

namespace TypoStory
{
    [AddComponentMenu("TypoStory/InterludeAnimationEvent_LoadNextChapter")]
    [ExecuteInEditMode]
    public class InterludeAnimationEvent_LoadNextChapter : MonoBehaviour
    {
        //------------------------------------------------------------------------
        #region Methods
        public void LoadNextChapter()
        {
            SceneController.Instance.LoadNextChapter();
        }

        #endregion
    }
}
