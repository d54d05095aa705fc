/*
 * On enable, writes the current story's launch text into the sibling Text, localised from the key
 * story name plus _Launch and then uppercased.
 */
using UnityEngine;
using UnityEngine.UI;
using UniLocalisation;

namespace TypoStory
{
    //------------------------------------------------------------------------
    [AddComponentMenu("TypoStory/LaunchStoryTextContent")]
    [ExecuteInEditMode]
    public class LaunchStoryTextContent : MonoBehaviour
    {
        private Text textComponent;

        //------------------------------------------------------------------------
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
            // Only refreshed on enable.
            UpdateTextContent();
        }

        //------------------------------------------------------------------------
        void UpdateTextContent()
        {
            // Scene controller, story and chapter must all exist, although only the story is used
            // for the key; otherwise the text is left as it was.
            if(SceneController.Instance == null)
            {
                return;
            }
            if(SceneController.Instance.CurrentStory == null)
            {
                return;
            }
            if(SceneController.Instance.CurrentChapter == null)
            {
                return;
            }

            string stringId = SceneController.Instance.CurrentStory.storyName + "_Launch";
            TextComponent.text = Localisation.GetString( stringId ).ToUpper();
        }
    }
}
