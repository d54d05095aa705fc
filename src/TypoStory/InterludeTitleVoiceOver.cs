/*
 * Plays the current story's title voice-over, keyed by story name plus _Title, the same key the
 * title text uses.
 */
using UnityEngine;

namespace TypoStory
{
    //------------------------------------------------------------------------
    [AddComponentMenu("TypoStory/InterludeTitleVoiceOver")]
    public class InterludeTitleVoiceOver : MonoBehaviour
    {

        //------------------------------------------------------------------------
        public void OnTitleVoiceOver()
        {
            string titleSoundKey = SceneController.Instance.CurrentStory.storyName + "_Title";

            // Skipped silently when no VoiceOverManager exists, but the SceneController and its
            // current story must exist.
            if(VoiceOverManager.Instance != null)
            {
                VoiceOverManager.Instance.PlayVoiceOver(titleSoundKey);
            }
        }
    }

}
