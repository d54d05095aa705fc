/*
 * Shows an uppercased localised Chapter label followed by a number on the sibling Text when
 * enabled.
 */
using UnityEngine;
using UnityEngine.UI;
using UniLocalisation;

namespace TypoStory
{
    //------------------------------------------------------------------------
    [AddComponentMenu("TypoStory/LaunchStoryChapterTitle")]
    [ExecuteInEditMode]
    public class LaunchStoryChapterTitle : MonoBehaviour 
    {
        private Text textComponent;

        private Text TextComponent
        {
            get
            {
                if (textComponent == null)
                {
                    textComponent = GetComponent<Text>();
                }
                return textComponent;
            }
        }

        //------------------------------------------------------------------------
        void OnEnable()
        {
            UpdateTextContent();
        }

        //------------------------------------------------------------------------
        void UpdateTextContent()
        {
            if (SceneController.Instance == null)
            {
                return;
            }

            // The number is StoryIndex minus 1, not the chapter index, e.g. StoryIndex 3 shows
            // CHAPTER 2 when the localised word is Chapter.
            TextComponent.text = Localisation.GetString("Chapter").ToUpper() + " " + ( SceneController.Instance.StoryIndex - 1 );
        }
        //------------------------------------------------------------------------
    }
}
