/*
 * UI button handler that asks the SceneController to load the main menu when clicked, logging a
 * debug message first.
 */
using selsavio;
using UnityEngine;

namespace TypoStory
{
    //------------------------------------------------------------------------
    [AddComponentMenu("TypoStory/GoToMainMenuButton")]
    public class GoToMainMenuButton : gkUIButtonHandler_OnClick
    {
        //------------------------------------------------------------------------
        protected override void OnButtonEvent()
        {
            Debug.Log("goto");
            SceneController.Instance.LaunchMenu();
        }
    }
}
