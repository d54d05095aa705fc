/*
 * UI button handler that toggles the linked confirmation panel open or closed.
 */
using selsavio;
using UnityEngine;

namespace TypoStory
{
    [AddComponentMenu("TypoStory/OpenConfirmationButton")]
    public class OpenConfirmationButton : gkUIButtonHandler_OnClick
    {
        public ConfirmationButtonController confirmationButtonController;

        //------------------------------------------------------------------------
        protected override void OnButtonEvent()
        {
            confirmationButtonController.ToggleOpen();
        }
    }
}
