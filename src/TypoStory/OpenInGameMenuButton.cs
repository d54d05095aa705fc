/*
 * UI button handler that toggles the linked in-game menu open or closed.
 */
using selsavio;
using UnityEngine;

namespace TypoStory
{
    [AddComponentMenu("TypoStory/OpenInGameMenuButton")]
    public class OpenInGameMenuButton : gkUIButtonHandler_OnClick
    {
        public InGameMenuController menuController;

        //------------------------------------------------------------------------
        protected override void OnButtonEvent()
        {
            menuController.ToggleOpen();
        }
    }
}
