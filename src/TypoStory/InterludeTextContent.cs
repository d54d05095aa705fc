/*
 * Fills the sibling Text with a localised interlude line when enabled. The lookup key is the story
 * name followed by either Title or the current interlude state's name, and in the Interlude state
 * a chapter number is appended. It does nothing unless a scene controller, a story and a chapter
 * are all present.
 */
using selsavio;
using UnityEngine;
using UnityEngine.UI;

namespace TypoStory
{
    //------------------------------------------------------------------------
    [AddComponentMenu("TypoStory/InterludeTextContent")]
    [ExecuteInEditMode]
    public class InterludeTextContent : MonoBehaviour
    {
        //------------------------------------------------------------------------
        [Tooltip("flag to determine if the text is the title of the story")]
        public bool title = false;

        private Text textComponent;

        //------------------------------------------------------------------------
        #region Properties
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
        string StringId
        {
            get
            {
                // Enum values format by name, e.g. story Forest in the Opening state gives
                // Forest_Opening, and a title gives Forest_Title.
                string stringId = SceneController.Instance.CurrentStory.storyName + "_";
                if(title)
                {
                    stringId += "Title";
                }
                else
                {
                    stringId += InterludeStateManager.State;
                }

                return stringId;
            }
        }
        #endregion

        //------------------------------------------------------------------------
        #region Methods
        //------------------------------------------------------------------------
        void OnEnable()
        {
            // Text is set only on enable, so a state change while the object stays enabled does
            // not update it.
            UpdateTextContent();
        }

        //------------------------------------------------------------------------
        void UpdateTextContent()
        {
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

            string stringId = StringId;
            if(InterludeStateManager.State == EInterludeState.Interlude && !title)
            {
                int chapterIndex = SceneController.Instance.CurrentChapter.chapterIndex;

                // After a save restore the key uses the previous chapter's index, never going
                // below 0, e.g. chapter 3 gives Forest_Interlude2 after a restore and
                // Forest_Interlude3 otherwise.
                if(SceneController.Instance.JustRestoredGameSave && chapterIndex > 0)
                {
                    chapterIndex--;
                }

                stringId += chapterIndex;
            }

            TextComponent.text = UniLocalisation.Localisation.GetString( stringId );

           if(title == false)
           {
              TextComponent.text = TextComponent.text;
           }
        }
        
        #endregion
    }
}
