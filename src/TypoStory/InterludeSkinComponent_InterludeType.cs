/*
 * Sets the sibling ActivationSelector's selected index to the skin's interludeType, choosing which
 * interlude effect is shown.
 */
using selsavio;
using UnityEngine;

namespace TypoStory
{
    //------------------------------------------------------------------------
    [ExecuteInEditMode]
    [AddComponentMenu("TypoStory/InterludeSkinComponent_InterludeType")]
    public class InterludeSkinComponent_InterludeType : InterludeSkinComponent
    {
        private ActivationSelector selector;

        //------------------------------------------------------------------------
        ActivationSelector Selector
        {
            get
            {
                // The object must carry an ActivationSelector; it is fetched once and cached.
                if(selector == null)
                {
                    selector = GetComponent<ActivationSelector>();
                }
                return selector;
            }
        }

        //------------------------------------------------------------------------
        protected override void OnSkinChange(InterludeSkin skin)
        {
            // The index is passed through unchecked, so it must fit the selector's entries.
            Selector.SelectedIndex = skin.interludeType;
        }
    }
}
