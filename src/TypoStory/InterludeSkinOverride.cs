using UnityEngine;

namespace TypoStory
{
    //------------------------------------------------------------------------
    [AddComponentMenu("TypoStory/InterludeSkinOverride")]
    public class InterludeSkinOverride : MonoBehaviour
    {
        /// <summary>
        /// Holds an asset only; nothing shown reads it.
        /// </summary>
        public InterludeSkinAsset interludeSkinAsset;
    }
}
