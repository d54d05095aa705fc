/*
 * Animates a confirmation panel tied to the in-game menu. It can stay open only while the menu's
 * CanOpen holds, and it closes when the menu raises onClose or when CanOpen turns false during
 * Update. Opening and closing reuse one animation, played forward or backward through the
 * OpenSpeed parameter.
 */
using selsavio;
using UnityEngine;

namespace TypoStory
{
    [AddComponentMenu("TypoStory/ConfirmationButtonController")]
    public class ConfirmationButtonController : MonoBehaviour
    {
        public Animator animator;
        public InGameMenuController menuController;

        private bool open = false;

        private bool CanOpen
        {
            get { return menuController.CanOpen;}
        }

        public void ToggleOpen()
        {
            open = !open;
            UpdateOpen();
        }

        public void Close()
        {
            open = false;
            UpdateOpen();
        }

        //------------------------------------------------------------------------
        void Start()
        {
            // Speed 0 keeps the animation frozen until the first toggle.
            animator.SetFloat("OpenSpeed", 0);
            menuController.onClose += OnMenuClose;
        }

        //------------------------------------------------------------------------
        void OnDestroy()
        {
            // The menu may already be destroyed during teardown, so the unsubscribe is guarded.
            if(menuController != null)
            {
                menuController.onClose -= OnMenuClose;
            }
        }

        //------------------------------------------------------------------------
        void Update()
        {
            if(open && CanOpen == false)
            {
                Close();
            }

        }

        //------------------------------------------------------------------------
        void UpdateOpen()
        {
            // Opening is refused while CanOpen is false, so a toggle then always closes.
            if(CanOpen == false)
            {
                open = false;
            }

            float animSpeed;

            if(open)
            {
                animSpeed = 1;
            }
            else
            {
                animSpeed = -1;
            }

            // Restarts state 0 at the current normalized time, so the new speed continues from the
            // present frame instead of jumping; clamping holds a finished clip (time above 1) at
            // its end.
            animator.Play(0, 0, Mathf.Clamp01(animator.GetCurrentAnimatorStateInfo(0).normalizedTime));
            animator.SetFloat("OpenSpeed", animSpeed);
        }

        //------------------------------------------------------------------------
        void OnMenuClose()
        {
            Close();
        }
    }
}
