/*
 * Animates the in-game menu open and closed with one clip whose OpenSpeed parameter is set to 1 or
 * -1, and refuses or cancels opening whenever CanOpen is false. Every close raises onClose,
 * whether it comes from quitting a chapter, from CanOpen turning false in Update or from a toggle;
 * the confirmation panel listens to this.
 */
using selsavio;
using UnityEngine;

namespace TypoStory
{
    [AddComponentMenu("TypoStory/InGameMenuController")]
    public class InGameMenuController : MonoBehaviour
    {
        public System.Action onClose;

        public Animator animator;

        private bool open = false;

        //------------------------------------------------------------------------
        public bool CanOpen
        {
            get 
            {
                // Open only in story state, before the chapter end and while no interlude is
                // playing.
                return SceneController.Instance.BookState == EBookState.Story
                && SceneController.Instance.ChapterEnd == false 
                && InterludeStateManager.State == EInterludeState.None;  
            }
        }
     

        public void ToggleOpen()
        {
            open = !open;
            UpdateOpen();
        }

        //------------------------------------------------------------------------
        public void Close()
        {
            open = false;
            UpdateOpen();
        }

        //------------------------------------------------------------------------
        void Start()
        {
            animator.SetFloat("OpenSpeed", 0);
            // Static event, so OnDestroy must remove the subscription or the destroyed component
            // would keep receiving chapter quits.
            SceneController.onChapterQuit += OnChapterQuit;
        }

        //------------------------------------------------------------------------
        void OnDestroy()
        {
            SceneController.onChapterQuit -= OnChapterQuit;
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
                // Raised on every close request, even when the menu was already closed, e.g. a
                // chapter quit with the menu shut.
                if(onClose != null)
                {
                    onClose();
                }
                animSpeed = -1;
            }

            // Replays from the current clamped normalized time so reversing continues from the
            // present frame.
            animator.Play(0, 0, Mathf.Clamp01(animator.GetCurrentAnimatorStateInfo(0).normalizedTime));
            animator.SetFloat("OpenSpeed", animSpeed);
        }

        //------------------------------------------------------------------------
        void OnChapterQuit()
        {
            Close();
        }
    }
}
