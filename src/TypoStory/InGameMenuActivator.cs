/*
 * Enables or disables activationRoot once at Start, showing it only during a story that is neither
 * a tutorial story nor a first chapter.
 */
using selsavio;
using UnityEngine;

namespace TypoStory
{
    [AddComponentMenu("TypoStory/InGameMenuActivator")]
    public class InGameMenuActivator : MonoBehaviour
    {
        public GameObject activationRoot;

        //------------------------------------------------------------------------
        public bool MustBeActive
        {
            get
            {
                SceneController sceneController = SceneController.Instance;

                // not in a story
                if (sceneController.BookState != EBookState.Story)
                {
                    return false;
                }

                // chapter 1 is the tutorial, not filled
                if (sceneController.StoryIndex >= 2 && sceneController.ChapterIndex <= 0)
                {
                    return false;
                }

                // tutorials are not filled 
                if (sceneController.StoryIndex <= 1)
                {
                    return false;
                }

                return true;
            }
        }

        //------------------------------------------------------------------------
        void Start()
        {
            activationRoot.SetActive(MustBeActive);
        }
        
    }
}
