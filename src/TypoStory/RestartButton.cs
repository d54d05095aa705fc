/*
 * UI button handler that asks the SceneController to reload the current chapter.
 */
using selsavio;
using UnityEngine;

namespace TypoStory
{
    //------------------------------------------------------------------------
    [AddComponentMenu("TypoStory/RestartButton")]
    public class RestartButton : gkUIButtonHandler_OnClick
    {
        //------------------------------------------------------------------------
        protected override void OnButtonEvent()
        {
            SceneController.Instance.ReloadChapter();
        }
    }
}
