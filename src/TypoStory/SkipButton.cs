/*
 * UI button handler that calls SceneController.Skip when clicked.
 */
using selsavio;
using UnityEngine;

namespace TypoStory
{
    //------------------------------------------------------------------------
    [AddComponentMenu("TypoStory/SkipButton")]
    public class SkipButton : gkUIButtonHandler_OnClick
    {

        //------------------------------------------------------------------------
        protected override void OnButtonEvent()
        {
           SceneController.Instance.Skip();
        }
    }
}
